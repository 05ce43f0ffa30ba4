/*
 * Fills an info card's picture, name and description for the configured id. It picks English or
 * Chinese text from the saved language setting and refreshes whenever the UI language event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetElementDirction : MonoBehaviour {

    public int id;
    public Image HeadImage;
    public Text nameText;
    public Text Dirction;
    // Use this for initialization
    void Start ()
    {
        // The listener added here is removed in OnDestroy, so the shared event stops calling this
        // card once it is destroyed.
        SystemCommonEvent.Instance.UpdateUILanguageEvent.AddListener(OnLanguageEvent_Click);
        CreatElementDirction();
    }

    void OnDestroy()
    {
        SystemCommonEvent.Instance.UpdateUILanguageEvent.RemoveListener(OnLanguageEvent_Click);
    }

    private void OnLanguageEvent_Click(OpenCloseSettign arg0)
    {
        if (arg0 == OpenCloseSettign.UILanguage)
        {
            CreatElementDirction();
        }
    }

    public void CreatElementDirction()
    {
        GameElementDirctionDataTableInfo info=LoadGameConfigDB.Instance.GetElementDirctionInfo(id);
        HeadImage.sprite = info.Picture;
        // Setting 0 shows English, and any other value shows the Chinese fields.
        if (PlayerAccountDB.SettingLaunguage == 0)
        {
            nameText.text = info.EnName;
            Dirction.text = info.EnDirction;
        }
        else
        {
            nameText.text = info.ChName;
            Dirction.text = info.ChDirction;
        }
    }
}
