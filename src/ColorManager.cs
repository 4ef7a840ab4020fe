/*
 * Holds two four-entry colour palettes, one of light tones and one of darker tones, plus a neutral
 * grey. The grey equals the first darker entry, and origalIndex points at index 0.
 */
using DG.Tweening;
using UnityEngine;

public class ColorManager
{
    /// <summary>
    /// Same grey as allbgcolor[0]; every read returns a new value.
    /// </summary>
    public Color origalColor { get { return new Color(128f/255f, 128f/255f, 128f/255f); } }
    public int origalIndex { get { return 0; } }
    public Color[] allcolor;
    public Color[] allbgcolor;

    public ColorManager()
    {

        allcolor = new Color[]
            { 
                new Color(235f/255f, 235f/255f, 235f/255f),
                new Color(242f/255f, 232f/255f, 223f/255f),
                new Color(221f/255f, 234f/255f, 240f/255f),
                new Color(235f/255f, 250f/255f, 250f/255f)
            };
        allbgcolor = new Color[]
            { 
                new Color(128f/255f, 128f/255f, 128f/255f),
                new Color(126f/255f, 106f/255f, 97f/255f),
                new Color(98f/255f, 116f/255f, 126f/255f),
                new Color(98f/255f, 128f/255f, 113f/255f)
            };
    }
}
