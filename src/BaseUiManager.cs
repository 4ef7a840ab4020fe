using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for screens. The Find helpers call tr.Find with no null check, so a wrong child path throws
/// at the GetComponent call.
/// </summary>
public class BaseUiManager : MonoBehaviour
{
    protected virtual void Awake()
    {

    }

    protected virtual void Start()
    {

    }

    protected virtual void Update()
    {

    }

    /// <summary>
    /// UI事件统一销毁
    /// </summary>
    public virtual void UiEvent()
    {
        // Closing a screen this way destroys its whole GameObject.
        Destroy(gameObject);

    }

    protected virtual void OnDisable()
    {

    }

    protected void UIFadeBefore()
    {

    }

    /// <summary>
    /// 资源加载图片
    /// </summary>
    /// <param name="path"></param>
    /// <param name="spname"></param>
    /// <returns></returns>
    protected Sprite ResourcesSprite(string path, string spname)
    {
        // path and spname are joined with no separator, so path must end with its own "/".
        // ResourcesPrefab adds one itself.
        return Resources.Load(path + spname, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// 资源加载预制体
    /// </summary>
    /// <param name="path"></param>
    /// <param name="spname"></param>
    /// <returns></returns>
    protected GameObject ResourcesPrefab(string path, string objname)
    {
        // Always instantiates a new copy, and the caller owns it.
        return Instantiate(Resources.Load(path + "/" + objname, typeof(GameObject))) as GameObject;

    }

    /// <summary>
    /// 查找按键
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Button FindButton(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<Button>();
    }

    /// <summary>
    /// 查找滑动条
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Slider FindSlider(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<Slider>();
    }


    /// <summary>
    /// 查找文本
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Text FindText(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<Text>();
    }

    /// <summary>
    /// 查找输入框
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected InputField FindInputField(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<InputField>();
    }

    /// <summary>
    /// 查找图片组件
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Image FindImage(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<Image>();
    }

    /// <summary>
    /// 查找图片组件并修改透明度
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    protected Image FindImage(Transform tr, string name, float value)
    {
        Image image = tr.Find(name).GetComponent<Image>();
        // Replaces the whole colour with white at the given alpha, so any previous tint is lost.
        image.color = new Color(1, 1, 1, value);
        return image;
    }
    /// <summary>
    /// 查找Transform
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Transform FindTransform(Transform tr, string name)
    {
        return tr.Find(name);
    }

    /// <summary>
    /// 查找RectTransform
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected RectTransform FindUiTransform(Transform tr, string name)
    {
        // Returns null if the child has no RectTransform.
        return tr.Find(name) as RectTransform;
    }

    /// <summary>
    /// 查找游戏体
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected GameObject FindGameObject(Transform tr, string name)
    {
        return tr.Find(name).gameObject;
    }

    /// <summary>
    /// 查找单选框
    /// </summary>
    /// <param name="tr"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    protected Toggle FindToggle(Transform tr, string name)
    {
        return tr.Find(name).GetComponent<Toggle>();
    }


    /// <summary>
    /// 销毁所有子对象
    /// </summary>
    /// <param name="tr"></param>
    protected void DestoryAllChild(Transform tr)
    {
        // Destroy happens at the end of the frame, so childCount stays the same during the loop
        // and every child gets visited.
        for (int i = 0; i < tr.childCount; i++)
        {
            Destroy(tr.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 销毁游戏体上的子对象，除了克隆的
    /// </summary>
    /// <param name="tr"></param>
    protected void DestoryAllChildNoHide(Transform tr)
    {
        for (int i = 0; i < tr.childCount; i++)
        {
            // Inactive children are kept; these are the templates cloned in InitAchieve.
            if (tr.GetChild(i).gameObject.activeSelf)
            {
                Destroy(tr.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 删除UI
    /// </summary>
    /// <param name="tr"></param>
    protected void DestoryUiTransf(Transform tr)
    {
        Destroy(tr.gameObject);
    }
}
