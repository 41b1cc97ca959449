/*
 * Fills the agreement canvas with localized texts and hides the cards while it is open. Each
 * button restores the cards and destroys the canvas, and the agree and cancel buttons also store
 * euAgree and reload every ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class EuAggrementManager : MonoBehaviour {

    public Text text1, text2, text3, text4, text5, text6, text7;

    // Use this for initialization
    public void Start () {
        GetCsvData.Instance.GetCsv();

        // Keys key1 to key7 must exist in the loaded CSV, or the dictionary lookup throws.
        text1.text = GetCsvData.Instance.csvData["key1"];
        text2.text = GetCsvData.Instance.csvData["key2"];
        text3.text = GetCsvData.Instance.csvData["key3"];
        text4.text = GetCsvData.Instance.csvData["key4"];
        text5.text = GetCsvData.Instance.csvData["key5"];
        text6.text = GetCsvData.Instance.csvData["key6"];
        text7.text = GetCsvData.Instance.csvData["key7"];

        MainGame.the.SetCardsObjActive(false);
    }
	
    public void ClickCloseButton()
    {
        MainGame.the.SetCardsObjActive(true);
        Destroy(gameObject);
    }

    public void ClickAgreeCancelButton()
    {
        MainGame.the.SetCardsObjActive(true);
        PlayerPrefs.SetInt("euAgree", 0);
        AdmobManager.Instance.LoadAll();
        Destroy(gameObject);
    }

    /// <summary>
    /// euAgree 1 makes LoadAll send npa=0, and 0 makes it send npa=1. Close leaves the choice
    /// unchanged.
    /// </summary>
    public void ClickAgreeButton()
    {
        MainGame.the.SetCardsObjActive(true);
        PlayerPrefs.SetInt("euAgree", 1);
        AdmobManager.Instance.LoadAll();
        Destroy(gameObject);
    }
}
