/*
 * Each frame reads the productPurchased preference, which reads 0 when missing, then shows and
 * logs it.
 */
using UnityEngine.UI;
using UnityEngine;

public class PurchaseTesting : MonoBehaviour
{
    public Text purchaseTxt;
    int productValue;

    void Start()
    {
        
    }

    void Update()
    {
        productValue = PlayerPrefs.GetInt("productPurchased");
        purchaseTxt.text = productValue.ToString();
        Debug.Log("value" + productValue);
    }
}
