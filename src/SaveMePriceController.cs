/*
 * Shows a price that starts at 3 and triples after each Saved call, giving 3, 9, 27. The button
 * stays usable only while saved Cash covers the price, and Saved deducts the price from Cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMePriceController : MonoBehaviour
{
    Button btn { get { return GetComponent<Button>(); } }

    public Text PriceText;
    int _price = 3;

    void Start()
    {
        PriceText.text = _price.ToString();
    }

    public void Update()
    {
        if (_price > PlayerPrefs.GetInt("Cash"))
        {
            btn.interactable = false;
        }
        else
        {
            btn.interactable = true;
        }
    }

    public void Saved()
    {
        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash") - _price);
        _price *= 3;
        PriceText.text = _price.ToString();
    }
}
