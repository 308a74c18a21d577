/*
 * Shows top decoration on one tile: activating picks one random topDeco entry, shows it with a
 * one-in-three chance (Range(0, 3) yields 0 to 2), and always shows the grass. Deactivating hides
 * both.
 */
using System;
using UnityEngine;

public class DecoContainer : MonoBehaviour
{
    [SerializeField]
    public GameObject[] topDeco;
    [SerializeField]
    public GameObject grass;

    GameObject _currentTopDeco;

    /// <summary>
    /// Makes both calls no-ops on repeat, so the repeated RefreshSkin calls do not re-roll the
    /// decoration.
    /// </summary>
    bool IsTopDecoActivated;

    public void ActicvateTopDeco()
    {
        if (!IsTopDecoActivated)
        {
            IsTopDecoActivated = true;

            _currentTopDeco = topDeco[UnityEngine.Random.Range(0, topDeco.Length)];
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                _currentTopDeco.SetActive(true);
            }

            grass.SetActive(true);
        }

    }

    public void DeactivateTopDeco()
    {
        if (IsTopDecoActivated)
        {
            IsTopDecoActivated = false;

            _currentTopDeco.SetActive(false);

            grass.SetActive(false);
        }

    }
}
