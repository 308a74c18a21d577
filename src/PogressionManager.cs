using UnityEngine;

/// <summary>
/// Speeds of a run: the camera platform's rise, and a piece's seconds a sideways and a downward step.
/// Still until StartProgression; from then on they speed up each second, up to set limits.
/// </summary>
public class PogressionManager : MSingleton<PogressionManager>
{
    public float startCameraPlatformSpeed = 0.25f;
    public float maxCameraPlatformSpeed = 1f;
    public float cameraPlatformAcceleration = 0.01f;
    public float startSideMoveSpeed = 0.3f;
    public float minSideMoveSpeed = 0.12f;
    public float sideMoveAcceleration = 0.002f;
    public float startMoveDownSpeed = 0.08f;
    public float minMoveDownSpeed = 0.04f;
    public float moveDownAcceleration = 0.0005f;

    public float currentCameraPlatformSpeed;
    public float currentSideMoveSpeed;
    public float currentMoveDownSpeed;
    public bool isProgressionInitialized;

    public void ResetProgression()
    {
        isProgressionInitialized = false;
        currentCameraPlatformSpeed = 0;
        currentSideMoveSpeed = startSideMoveSpeed;
        currentMoveDownSpeed = startMoveDownSpeed;
    }

    public void StartProgression()
    {
        isProgressionInitialized = true;
        currentCameraPlatformSpeed = startCameraPlatformSpeed;
    }

    void Update()
    {
        if (!isProgressionInitialized)
            return;

        currentCameraPlatformSpeed = Mathf.MoveTowards(currentCameraPlatformSpeed, maxCameraPlatformSpeed, cameraPlatformAcceleration * Time.deltaTime);
        currentSideMoveSpeed = Mathf.MoveTowards(currentSideMoveSpeed, minSideMoveSpeed, sideMoveAcceleration * Time.deltaTime);
        currentMoveDownSpeed = Mathf.MoveTowards(currentMoveDownSpeed, minMoveDownSpeed, moveDownAcceleration * Time.deltaTime);
    }
}
