/*
 * Localises the map screen's labels and keeps the map camera inside a fixed rectangle. SetText
 * copies thirteen strings from TalkigsScript tables at index GameControllerScript._currentLang, so
 * every table needs an entry for each language index. MoveCamera only clamps the position, so
 * whatever moves the camera must call it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangMapMenuScript : MonoBehaviour
{

    public Text returnT, HospitalString, PoliceString, PizzaString, HasString,
                YourPositionString, NextMissiionString, DrugDealerString, OfficeString,
                MarketString, SupermarketString, WarehouseString, FactoryString;

    public GameObject cameraMap;

    public void SetText()
    {
        returnT.text = TalkigsScript.ReturnString[GameControllerScript._currentLang];
        HospitalString.text = TalkigsScript.HospitalString[GameControllerScript._currentLang];
        PoliceString.text = TalkigsScript.PoliceString[GameControllerScript._currentLang];
        PizzaString.text = TalkigsScript.PizzaString[GameControllerScript._currentLang];
        HasString.text = TalkigsScript.HasString[GameControllerScript._currentLang];
        YourPositionString.text = TalkigsScript.YourPositionString[GameControllerScript._currentLang];
        NextMissiionString.text = TalkigsScript.NextMissiionString[GameControllerScript._currentLang];
        DrugDealerString.text = TalkigsScript.DrugDealerString[GameControllerScript._currentLang];
        OfficeString.text = TalkigsScript.OfficeString[GameControllerScript._currentLang];
        MarketString.text = TalkigsScript.MarketString[GameControllerScript._currentLang];
        SupermarketString.text = TalkigsScript.SupermarketString[GameControllerScript._currentLang];
        WarehouseString.text = TalkigsScript.WarehouseString[GameControllerScript._currentLang];
        FactoryString.text = TalkigsScript.FactoryString[GameControllerScript._currentLang];
    }

    /// <summary>
    /// Clamps x to 0..500 and z to -400..50 and leaves y untouched; for example, (620, 30, 80)
    /// becomes (500, 30, 50).
    /// </summary>
    public void MoveCamera()
    {
        if (cameraMap.transform.position.x > 500)
        {
            cameraMap.transform.position = new Vector3(500, cameraMap.transform.position.y, cameraMap.transform.position.z);
        }
        else if (cameraMap.transform.position.x < 0)
        {
            cameraMap.transform.position = new Vector3(0, cameraMap.transform.position.y, cameraMap.transform.position.z);
        }
        // z is read after x has been written back, so both clamps can apply in one call.
        if (cameraMap.transform.position.z < -400)
        {
            cameraMap.transform.position = new Vector3(cameraMap.transform.position.x, cameraMap.transform.position.y, -400);
        }
        else if (cameraMap.transform.position.z > 50)
        {
            cameraMap.transform.position = new Vector3(cameraMap.transform.position.x, cameraMap.transform.position.y, 50);
        }
    }
}
