/*
 * Reached through Sington<SceneController>.Instance. It finds the scene's GameManager once and
 * caches it, and looks up the "SceneParent" object by name on every access. OpenScene destroys any
 * child with the given name under that parent and adds a fresh copy of the prefab from the
 * GameType folder. CloseScene only removes it.
 */
using UnityEngine;

public class SceneController : Sington<SceneController>
{
    private GameManager cuscene;

    public GameManager gameManager
    {
        get
        {
            if (cuscene == null)
            {
                // Unity's null check is also true for a destroyed object, so a destroyed manager
                // triggers a new search.
                cuscene = GameObject.FindObjectOfType<GameManager>();
            }
            return cuscene;
        }
    }

    public GameObject SceneParent
    {
        get
        {
            // GameObject.Find only sees active objects. When it returns null, OpenScene and
            // CloseScene throw.
            return GameObject.Find(GameConst.SceneParent);
        }
    }

    public GameObject BackGroundCon
    {
        get
        {
            if (SceneParent != null)
            {
                return SceneParent.transform.Find("bg").gameObject;
            }
            else
            {
                return null;
            }
        }
    }


    public void OpenScene(string scenename)
    {
        if (SceneParent.transform.Find(scenename) != null)
        {
            // Destroy takes effect at the end of the frame, so the old and new children share the
            // same name until then.
            GameObject.Destroy(SceneParent.transform.Find(scenename).gameObject);
        }
        GameObject realUi = ResourceController.ResourcesPrefab(GameConst.PathGame, scenename);
        realUi.transform.SetParent(SceneParent.transform);
    }

    public void CloseScene(string scenename)
    {
        if (SceneParent.transform.Find(scenename) != null)
        {
            GameObject.Destroy(SceneParent.transform.Find(scenename).gameObject);
        }
    }
		
}
