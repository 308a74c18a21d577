/*
 * Serializable set of three colours: camera, bck and ground.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorSet
{
    public Color cameraColor;
    public Color bck;
    public Color groundColor;
}
