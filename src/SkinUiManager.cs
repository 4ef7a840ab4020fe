/*
 * Builds the skin list from ConfigManager's skin data by cloning one of four templates under the
 * list content for each skin. Unlocked skins show their sprite and select the skin on click.
 * Locked ones show their cost or requirement and call BuySkin on click. A successful BuySkin saves
 * the skin as unlocked, turns that same item into an unlocked one with a short fade, and refreshes
 * the sweet count. Selecting a skin stores its name in GameDate and returns to the main and result
 * panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkinUiManager : BaseUiManager {

    protected override void Start()
    {
        base.Start();
        FindButton(this.transform, "close").onClick.AddListener(OnClickClose);
        ShowAllSkin();
        ShowSweetNum();
    }

    void ShowAllSkin()
    {
        Transform listcontent = FindTransform(this.transform, "RankList/Viewport/Content");
        Transform itemget = FindTransform(listcontent, "ImageGet");
        Transform itemnomoney = FindTransform(listcontent, "ImageNoMoney");
        Transform itemnogamenum = FindTransform(listcontent, "ImageNoGameNum");
        Transform itemnoachieve = FindTransform(listcontent, "ImageNoAchieve");

        Dictionary<int, SkinDate> all = Sington<ConfigManager>.Instance.GetAllSkinData();
        foreach (var sk in all)
        {
            GameObject newget = null;
            // Unlocked items get a Button added here, while the locked templates use the Button
            // they already have.
            if (sk.Value.State == SkinState.Geted)
            {
                newget = GameObject.Instantiate(itemget.gameObject);
                FindTransform(newget.transform, "Image").gameObject.SetActive(true);
                FindImage(newget.transform, "Image").sprite = ResourceController.ResourcesSprite(GameConst.PathSkin, sk.Value.SkinName);
                // Each loop pass has its own sk and newget, so every lambda keeps the skin and
                // item of its own row.
                newget.AddComponent<Button>().onClick.AddListener(() => { UseSkin(sk.Value); });
            }
            else
            {
                if (sk.Value.GetType == SkinGetType.Money)
                {
                    newget = GameObject.Instantiate(itemnomoney.gameObject);
                    // Money holds the threshold for all three locked types: it is the value
                    // BuySkin compares against sweets, play count or highest achievement.
                    FindText(newget.transform, "Text").text = sk.Value.Money + "";
                    newget.GetComponent<Button>().onClick.AddListener(() => { BuySkin(sk.Value, newget.transform); });
                }
                else if (sk.Value.GetType == SkinGetType.GameNum)
                {
                    newget = GameObject.Instantiate(itemnogamenum.gameObject);
                    FindText(newget.transform, "num").text = sk.Value.Money + "";
                    newget.GetComponent<Button>().onClick.AddListener(() => { BuySkin(sk.Value, newget.transform); });
                }
                else 
                {
                    newget = GameObject.Instantiate(itemnoachieve.gameObject);                    
                    FindText(newget.transform, "num").text = sk.Value.Money + "";
                    newget.GetComponent<Button>().onClick.AddListener(() => { BuySkin(sk.Value, newget.transform); });
                }
                FindImage(newget.transform, "Image").gameObject.SetActive(false);
            }
            if (newget != null)
            {
                newget.SetActive(true);
                newget.transform.SetParent(listcontent, false);                
            }
        }
    }

    void ClickError(Transform pa)
    {
        AudioController.Instance.PlayVoice(GameConst.ClickError);
    }
    void BuySkin(SkinDate skin,Transform pa)
    {
        if (skin.GetType == SkinGetType.Money)
        {
            // Only the Money type spends anything. A 50-sweet skin with 30 sweets plays the error
            // sound and changes nothing; with 80 sweets, 50 are spent and 30 remain. GameNum and
            // Achieve only compare the play count or highest achievement with Money.
            if (GameDate.Instance.GetSweetScore() < skin.Money)
            {
                ClickError(pa);
                return;
            }
            else
            {
                GameDate.Instance.UseSweetScore(skin.Money);
            }
        }
        else if (skin.GetType == SkinGetType.GameNum)
        {
            if (GameDate.Instance.GetPlayNum() < skin.Money)
            {
                ClickError(pa);
                return;
            }
        }
        else if(skin.GetType==SkinGetType.Achieve)
        {
            if (Sington<ConfigManager>.Instance.GetHighestAchieveDate() < skin.Money)
            {
                ClickError(pa);
                return;
            }
        }
        else
        {
            // Any other type returns with no sound and no change.
            return;
        }
        
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        // The skin is marked unlocked and saved before the item changes, and the count of owned
        // skins is updated.
        skin.State = SkinState.Geted;
        Sington<ConfigManager>.Instance.ChangeOneSkinDate(skin.ID, skin);
        Sington<ConfigManager>.Instance.ChangeGetSkinNum();
        // The background fades out over 0.1 s. It then gets a fixed sprite, is set to alpha 0 and
        // fades back in over 0.1 s.
        pa.GetComponent<Image>().DOColor(new Color(1, 1, 1, 0.0f), 0.1f).OnComplete(() => 
        { 
            pa.GetComponent<Image>().sprite = ResourceController.ResourcesSprite(GameConst.PathSkin, "白色底图");
            Color whi = pa.GetComponent<Image>().color;
            pa.GetComponent<Image>().color = new Color(whi.r, whi.g, whi.b, 0);            
            pa.GetComponent<Image>().DOFade(1, 0.1f);
        });
        
        FindImage(pa, "Image").sprite = ResourceController.ResourcesSprite(GameConst.PathSkin, skin.SkinName);
        FindImage(pa, "Image").DOColor(Color.white, 0.2f);
        // Only the direct child named Image stays active; the price or requirement children are
        // hidden.
        foreach (Transform v in pa)
        {
            if (v.name == "Image")
            {
                v.gameObject.SetActive(true);
            }
            else
            {
                v.gameObject.SetActive(false);
            }
        }
        // RemoveAllListeners drops the BuySkin listener added at runtime, so the next click
        // selects the skin instead of buying it again.
        pa.GetComponent<Button>().onClick.RemoveAllListeners();
        pa.GetComponent<Button>().onClick.AddListener(() => { UseSkin(skin); });
        ShowSweetNum();
    }

    void UseSkin(SkinDate skin)
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        GameDate.Instance.SetSkinName(skin.SkinName);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiSkin);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);
        Sington<SceneController>.Instance.CloseScene(GameConst.OnePlayGamePrefab);
    }
    void ShowSweetNum()
    {
        FindText(this.transform, "SweetNum").text = GameDate.Instance.GetSweetScore() + "";
    }
    void OnClickClose()
    {
        AudioController.Instance.PlayVoice(GameConst.ButtonVoice);
        Sington<ViewController>.Instance.CloseUi(GameConst.UiSkin);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiMain);
        Sington<ViewController>.Instance.OpenUi(GameConst.UiResult);        
    }

    /// <summary>
    /// Only the close listener is removed here; the item listeners stay on the cloned items.
    /// </summary>
    protected override void OnDisable()
    {
        FindButton(this.transform, "close").onClick.RemoveListener(OnClickClose);        
    }
}
