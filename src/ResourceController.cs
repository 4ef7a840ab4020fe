/*
 * Loads assets from Resources as "path/name" and returns an instantiated copy of each. The paths
 * for animator controllers and animations are built from the skin name: the text after '鸟' picks
 * the "Brid" subfolder.
 */
using UnityEngine;

public class ResourceController
{
    public static GameObject ResourcesPrefab(string path, string name)
    {
        // Resources.Load returns null for a missing asset, and Instantiate then throws.
        GameObject tempPrefab = Resources.Load<GameObject>(path + "/" + name);
        GameObject realPrefab = GameObject.Instantiate(tempPrefab);

        // Resetting the name removes Unity's "(Clone)" suffix, so SceneController can find the
        // object by its plain name.
        realPrefab.name = name;
        return realPrefab;

    }

    public static Sprite ResourcesSprite(string path, string name)
    {
        Sprite tempPrefab = Resources.Load<Sprite>(path + "/" + name);
        Sprite realPrefab = GameObject.Instantiate(tempPrefab);

        realPrefab.name = name;
        return realPrefab;
    
    }

    public static AudioClip ResourcesAudioclip(string path, string name)
    {
        AudioClip tempPrefab = Resources.Load<AudioClip>(path + "/" + name);
        AudioClip realPrefab = GameObject.Instantiate(tempPrefab);

        realPrefab.name = name;
        return realPrefab;

    }

    public static RuntimeAnimatorController ResourcesAniController(string path, string name)
    {

        path += "/Brid";
        var ss = name.Split('鸟');
        // For example, "Controller" with "鸟2" splits into "" and "2" and loads
        // "Controller/Brid2/鸟2". A name without '鸟' has no ss[1] and throws.
        path += ss[1];

        RuntimeAnimatorController tempPrefab = Resources.Load<RuntimeAnimatorController>(path + "/" + name);
        return GameObject.Instantiate(tempPrefab);
    } 


    public static AnimationClip ResourcesAnimation(string path, string name)
    {
        path += "/Brid";
        var ss = name.Split('鸟');
        path += ss[1];
        // The file name is fixed, so only the skin's folder varies.
        AnimationClip tempPrefab = Resources.Load<AnimationClip>(path + "/BridFly1");
        return GameObject.Instantiate(tempPrefab);
    }

}
