/*
 * Shows the company name and two downloaded text documents on an about screen each time it is
 * enabled. OnEnable reads the name from UnityCallSDK, maps it to a CompanyName value through
 * GYManager, and starts one download coroutine per file from a folder named after that value. Each
 * finished download fills its Text field and starts ChangeSize, which grows the matching container
 * to the text's height. An SDK query also decides whether the phone object is shown.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class AboutUI : MonoBehaviour
{
    //只有对应的公司才会加载这个txt
    public enum CompanyName
    {
        None,
        cchl,
        ccsk,
        hs,
        jfh,
        lyt,
        sns,
        szlh,
        yly,
        zjld,
        zyhl,
        zytd
    }
    /// <summary>
    /// Set in OnEnable; its enum member name, not the raw company name, becomes the folder in the
    /// download path.
    /// </summary>
    CompanyName company;
    public Text companyName;
    public Text zc;
    public Text xy;
    public GameObject m_TelPhone;
    public RectTransform _xyRect;
    public RectTransform _zcRect;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    private void OnEnable()
    {


        // The label is filled only for a non-empty name, but the lookup below still runs for an
        // empty string, which matches no keyword and yields szlh.
        if (UnityCallSDK.Instance.companyName != "")
        {
            companyName.text = "公司名称：" + UnityCallSDK.Instance.companyName;
        }
        if (UnityCallSDK.Instance.companyName != null)
        {
            company = GYManager.GetName(UnityCallSDK.Instance.companyName);
            Debug.Log("companyName========" + company.ToString());
            Load("https://downloads.example/apk/raw/", company.ToString());      
        }

        // Only the first returned string is used; "1" shows the phone object and any other value
        // hides it.
        string result = UnityCallSDK.U3dCallSDKReturnString("100")[0];
        //0:代表关闭
        m_TelPhone.SetActive(result == "1");


    }


    public void Load(string path, string companyName)
    {
        // The enum name is appended directly, so path must end with a separator; each file then
        // adds "/yhxy.txt" or "/yszc.txt".
        string webPath = path + companyName;
        StartCoroutine(GetPhotos(webPath, "yhxy"));
        StartCoroutine(GetPhotos(webPath, "yszc"));
    }
    public IEnumerator GetPhotos(string path, string fileName)
    {

        string temp = path + "/" + fileName + ".txt";
        Debug.Log("info==" + temp);


        WWW w = new WWW(temp);
        yield return w;

        if (w.isDone)
        {

            temp = w.text;
            // yhxy fills xy and yszc fills zc; any other name sets no text but still triggers a
            // resize.
            switch (fileName)
            {
                case "yhxy":
                    xy.text = w.text;

                    break;
                case "yszc":
                    zc.text = w.text;
                    break;
            }
            // Each of the two downloads starts its own resize, so both containers are resized once
            // per completed file.
            StartCoroutine(ChangeSize());
        }

    }

    IEnumerator ChangeSize()
    {
        // Waits until the end of the frame so the Text layout has applied its new height before
        // that height is read.
        yield return new WaitForEndOfFrame();
        RectTransform t_xy = xy.GetComponent<RectTransform>();
        // Width is kept and height becomes the text height plus 20, so text 300 tall gives a
        // container 320 tall.
        _xyRect.sizeDelta = new Vector2(_xyRect.sizeDelta.x, t_xy.sizeDelta.y + 20);
        RectTransform t_zy = zc.GetComponent<RectTransform>();
        _zcRect.sizeDelta = new Vector2(_zcRect.sizeDelta.x, t_zy.sizeDelta.y + 20);
    }

    public static class GYManager
    {
        /// <summary>
        /// Keywords are checked in a fixed order and the first match wins; a name containing none
        /// of them falls back to szlh.
        /// </summary>
        public static CompanyName GetName(string companyName)
        {
            if (companyName.Contains("璀璨互联"))
            {
                return CompanyName.cchl;
            }
            else if (companyName.Contains("璀璨时空"))
            {
                return CompanyName.ccsk;
            }
            else if (companyName.Contains("瀚索软件"))
            {
                return CompanyName.hs;
            }
            else if (companyName.Contains("金凤凰"))
            {
                return CompanyName.jfh;
            }
            else if (companyName.Contains("灵运通"))
            {
                return CompanyName.lyt;
            }
            else if (companyName.Contains("赛诺斯"))
            {
                return CompanyName.sns;
            }
            else if (companyName.Contains("塞卓联合"))
            {
                return CompanyName.szlh;
            }
            else if (companyName.Contains("跃乐游"))
            {
                return CompanyName.yly;
            }
            else if (companyName.Contains("指尖灵动"))
            {
                return CompanyName.zjld;
            }
            else if (companyName.Contains("掌娱互联"))
            {
                return CompanyName.zyhl;
            }
            else if (companyName.Contains("指娱天地"))
            {
                return CompanyName.zytd;
            }
            return CompanyName.szlh;
        }

    }

}
