/*
 * A falling piece made of SubBlocks slides sideways one unit per step until the player swipes
 * down, then drops one unit per step until any of its cells has something directly below, and its
 * cells then join the map as static tiles. Init subscribes to SwipeDetector and disables the
 * cells' colliders, and Start launches Move, which restarts itself after every step. OnSwipeDown
 * snaps the piece to a cell, reparents it into mapContainer and switches to MoveDown. Landing, or
 * sinking below lavaPivot in Update, ends in DestroyBlockAndSpawnNew, which asks State_Game for
 * the next piece. Clearing isActive freezes both coroutines mid-step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using PribeNex;

public class Block : MonoBehaviour
{
    /// <summary>
    /// Static: the princesses in play. One appears only while it is zero, and it goes back down when
    /// she leaves play (rescued, burned, or cleared with the level).
    /// </summary>
    public static int princessCount = 0;
    public bool isActive;

    public List<SubBlock> subBlocks = new List<SubBlock>();

    /// <summary>
    /// Flipped on every Init, so consecutive pieces start sliding in opposite directions: starting
    /// from -1, the first piece moves +1, the next -1, and so on.
    /// </summary>
    public static int initialDirection = -1;
    int currentDirection = -1;

    bool _isDestroyed = false;

    public float minimumX;
    public float maximumX;

    public LayerMask mask;

    /// <summary>
    /// Becomes true once the drop starts, or at once in InitAsStatic, so a later swipe cannot start
    /// a second drop.
    /// </summary>
    bool spawned = false;
    public Transform mapContainer;
    /// <summary>
    /// The destination of the current one-unit step, written by Move and MoveDown and read by
    /// OnSwipeDown to snap the piece onto the grid.
    /// </summary>
    Vector3 currentLocalTarget;

    private State_Game _levelSpawner;

    public Transform lavaPivot;

    void Start()
    {
        StartCoroutine("Move");
    }

    /// <summary>
    /// Used for a piece that should land instantly. Its cells are handed straight to mapContainer
    /// as static tiles and its own object is destroyed. _isDestroyed is set first, so Update skips
    /// the lava check and DestroyBlockAndSpawnNew spawns nothing. No swipe subscription is made
    /// here.
    /// </summary>
    public void InitAsStatic(Transform mapContainer, Transform lavaPivot)
    {
        this.lavaPivot = lavaPivot;
        isActive = true;
        this.mapContainer = mapContainer;

        spawned = true;

        foreach (var block in subBlocks)
        {
            if (block != null)
            {
                block.transform.parent = mapContainer;
                block.SetAsStatic();
            }
        }

        _isDestroyed = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Must be called right after instantiation, because Update reads lavaPivot and the landing
    /// path calls back into spawner.OnBlockSpawned.
    /// </summary>
    public void Init(State_Game spawner, Transform mapContainer, Transform lavaPivot)
    {

        this.lavaPivot = lavaPivot;
        isActive = true;
        this.mapContainer = mapContainer;
        _levelSpawner = spawner;

        initialDirection *= -1;
        currentDirection = initialDirection;
        SwipeDetector.Instance.onSwipeDown += OnSwipeDown;
        foreach (var block in subBlocks)
        {
            // Cells have no active collider while sliding, so the moving piece does not hit the
            // map or the player before it is dropped.
            block.SetInvisible();
        }
    }

    public void OnSwipeDown()
    {
        if (!isActive)
            return;

        if (!spawned)
        {
            subBlocks.ForEach((SubBlock o) => o.SetVisible());

            spawned = true;
            StopCoroutine("Move");

            // Snaps to whichever cell is nearer. With direction +1 from x 2 toward target 3, a
            // piece at 2.3 is 0.7 away and goes back to 2, while a piece at 2.6 is 0.4 away and
            // goes to 3.
            float distance = Vector3.Distance(transform.localPosition, currentLocalTarget);
            if (distance > 0.5f)
            {
                transform.localPosition = currentLocalTarget - new Vector3(currentDirection, 0, 0);
            }
            else
            {
                transform.localPosition = currentLocalTarget;
            }

            // Changing the parent keeps the world position, so the local coordinates are
            // recomputed relative to mapContainer. Y is then truncated toward zero, for example
            // 7.9 becomes 7.
            transform.parent = mapContainer;
            transform.localPosition = new Vector3(transform.localPosition.x, (int)transform.localPosition.y, transform.localPosition.z);


            StartCoroutine("MoveDown");
        }

        // Reached only while active, so a swipe made while paused leaves the subscription in place
        // for the next swipe.
        SwipeDetector.Instance.onSwipeDown -= OnSwipeDown;
    }

    private void Update()
    {
        if (_isDestroyed)
            return;

        // A piece whose world height falls below the lava pivot is discarded and replaced exactly
        // as if it had landed.
        if (transform.position.y < lavaPivot.position.y)
        {
            DestroyBlockAndSpawnNew();
        }

    }

    /// <summary>
    /// Also covers pieces destroyed before any swipe, such as the one removed at game over.
    /// </summary>
    private void OnDestroy()
    {
        SwipeDetector.Instance.onSwipeDown -= OnSwipeDown;
    }

    IEnumerator Move()
    {
        Vector3 startingPos = transform.localPosition;
        currentLocalTarget = transform.localPosition + new Vector3(currentDirection, 0, 0);

        float elapsedTime = 0f;
        float movementTime = MSingleton<PogressionManager>.Instance.currentSideMoveSpeed;

        // Each step takes currentSideMoveSpeed seconds. When isActive is false the inner loop
        // holds the coroutine, so the step resumes where it left off.
        while (elapsedTime < movementTime)
        {
            transform.localPosition = Vector3.Lerp(startingPos, currentLocalTarget, elapsedTime / movementTime);
            elapsedTime += Time.deltaTime;

            while (!isActive)
            {
                yield return null;
            }

            yield return null;
        }

        transform.localPosition = currentLocalTarget;

        while (!isActive)
        {
            yield return null;
        }

        // Bounds are checked only after a whole step. For example, with minimumX -2, reaching x -2
        // turns the direction to +1 for the next step.
        if (transform.localPosition.x <= minimumX)
        {
            currentDirection = 1;
        }
        else if (transform.localPosition.x >= maximumX)
        {
            currentDirection = -1;
        }

        // Started by name so that StopCoroutine("Move") in OnSwipeDown can end the chain.
        StartCoroutine("Move");
    }

    IEnumerator MoveDown()
    {
        Vector3 startingPos = transform.localPosition;
        currentLocalTarget = transform.localPosition + new Vector3(0, -1, 0);

        float elapsedTime = 0f;
        float movementTime = MSingleton<PogressionManager>.Instance.currentMoveDownSpeed;

        while (elapsedTime < movementTime)
        {
            transform.localPosition = Vector3.Lerp(startingPos, currentLocalTarget, elapsedTime / movementTime);
            elapsedTime += Time.deltaTime;

            while (!isActive)
            {
                yield return null;
            }

            yield return null;
        }

        transform.localPosition = currentLocalTarget;

        // The piece stops if any one of its cells reports a collider one unit below it.
        bool stop = false;
        foreach (var block in subBlocks)
        {
            if (block != null)
            {
                if (block.IsBlockOnBottom())
                {
                    stop = true;

                }
            }
        }

        if (stop)
        {
            StopBlock();
        }
        else
            StartCoroutine("MoveDown");
    }


    /// <summary>
    /// The flag stops a second spawn when landing and the lava check both fire. Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    public void DestroyBlockAndSpawnNew()
    {
        if (_isDestroyed)
            return;


        _isDestroyed = true;
        _levelSpawner.OnBlockSpawned();
        Destroy(this.gameObject);
    }

    public void StopBlock()
    {
        if (_isDestroyed)
            return;

        HapticManager.Impact(ImpactFeedback.Light);

        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.HitGround);
        MSingleton<CameraShake>.Instance.ShakeSmall();

        StopCoroutine("MoveDown");

        foreach (var block in subBlocks)
        {
            if (block != null)
            {
                // Cells are moved out before this object is destroyed, since destroying a parent
                // also destroys its children.
                block.transform.parent = mapContainer;
                block.SetAsStatic();
            }
        }

        // Refreshing everything within two units of the pivot re-skins both the landed cells and
        // their neighbours in the map.
        Collider[] area = Physics.OverlapSphere(transform.position, 2f, mask);
        foreach (var collider in area)
        {
            SubBlock block = collider.GetComponent<SubBlock>();

            if (block != null)
            {
                // RefreshSkin returns true only for a cell with nothing above it. A princess can
                // appear on such a cell of this piece when none is in play, with odds of one in
                // ten, because Range(0, 10) yields 0 to 9.
                if (block.RefreshSkin())
                {
                    if (subBlocks.Contains(block))
                    {
                        if (princessCount == 0)
                        {
                            if (UnityEngine.Random.Range(0, 10) == 5)
                            {
                                princessCount++;
                                var princess = Instantiate(MSingleton<GameData>.Instance.princessPrefab,
                                    block.transform.position + Vector3.up, Quaternion.identity);
                                princess.transform.SetParent(mapContainer);
                            }
                        }

                    }

                }
            }
        }

        DestroyBlockAndSpawnNew();
    }
}
