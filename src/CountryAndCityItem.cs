/*
 * Lays out a country flag sprite and a location label as a centred pair. Set records the layout
 * from their prefab positions: the flag's left edge, the label's offset from that edge, and the
 * midpoint of their combined width. Rend chooses the content from a country id and a city id.
 * RendLabel then re-centres the pair on the stored midpoint using the new widths. Set must run
 * before Rend, or the render steps find null widgets and do nothing.
 */
using Top;
using Top.Data;
using UnityEngine;

public class CountryAndCityItem
{
    private float offset;

    private UILabel cityLabel;
    private UISprite countrySpr;

    Vector3 countryPos = Vector3.zero;
    Vector3 cityPos = Vector3.zero;
    Vector3 midPos = Vector3.zero;
    Vector3 startPos = Vector3.zero;
    public CountryAndCityItem()
    {
        
    }

    public void Set(UISprite country,UILabel city)
    {
        float width = country.width + city.width;
        
        countrySpr = country;
        // For example, a flag at x = 0 with width 40 gives a left edge at x = -20.
        startPos = countrySpr.transform.localPosition - Vector3.right * country.width * 0.5f;

        cityLabel = city;
        cityPos = cityLabel.transform.localPosition;

        // With a label width of 60 the total is 100 and the midpoint is at x = 30; a label at x =
        // 30 gives an offset of 50.
        midPos = startPos + Vector3.right * width *0.5f;
        offset = cityPos.x - startPos.x;
    }

    public void Rend(uint countryID, uint cityID)
    {
        // Both ids set shows the flag and the city; a country alone shows the flag and the
        // country's configured name; otherwise the flag is hidden and the city string is shown,
        // including for city 0.
        if (countryID > 0 && cityID > 0)
        {
            RendSprite(QQMath.GetCountryStr((int)countryID), true);
            RendLabel(QQMath.GetCityStr((int)cityID));
        }
        else if (countryID > 0 && cityID == 0)
        {
            RendSprite(QQMath.GetCountryStr((int)countryID), true);
            RendLabel(Singleton<ConfigManager>.Instance.GetCountryConfig((int)countryID).name);
        }
        else
        {
            RendSprite(string.Empty, false);
            RendLabel(QQMath.GetCityStr((int)cityID));
        }
    }

    private void RendSprite(string str, bool isRend)
    {
        if (countrySpr == null)
            return;

        countrySpr.gameObject.SetActive(isRend);

        countrySpr.spriteName = str;
    }

    private void RendLabel(string str)
    {
        if (cityLabel == null)
            return;

        cityLabel.gameObject.SetActive(true);

        // The string is used as a key for LanguageManager.
        cityLabel.text = LanguageManager.GetLanguage(str);

        // With the flag visible, the flag is moved so the pair stays centred and the label keeps its
        // prefab offset from the flag's left edge. With no flag, the label alone is centred on the
        // midpoint.
        if (countrySpr.gameObject.activeInHierarchy)
        {
            float width = countrySpr.width + cityLabel.width;
            
            // Continuing the example with a new label width of 80: the total is 120, the start is
            // 30 - 60 = -30, the flag sits at -10 and the label at -30 + 50 = 20.
            startPos = midPos - Vector3.right * width * 0.5f;
            countrySpr.transform.localPosition = startPos + Vector3.right * countrySpr.width * 0.5f;
            cityLabel.transform.localPosition = new Vector3(startPos.x + offset, cityPos.y, cityPos.z);
        }
        else
        {
            // The label is moved left of the midpoint by half its own width.
            cityLabel.transform.localPosition = midPos-Vector3.right*cityLabel.width*0.5f;
        }
    }
}
