/*
 * Builds sample tower data as JSON text and writes it to the Unity console with print. Two nested
 * loops go over seven levels and six elements and emit one object per pair, so there are 42
 * objects. Each object gets an ID, a title, a code, an icon and fixed combat stats. DataWrite only
 * logs the text and neither stores nor returns it.
 */
using UnityEngine;

public class JsonToWrite : MonoBehaviour
{
    private void DataWrite()
    {
        string textJson = "[";
        int count = 0;
        // h is the level index (0–6) and i the element index (0–5). count runs in level-major
        // order, so IDs go 1..42; for example h=1, i=2 gives ID 9.
        for (int h = 0; h < 7; h++)
        {
            for (int i = 0; i < 6; i++)
            {
                count++;
                textJson += "{"+ "\"ID\":" + count + "," ;
                // text holds the opening quote plus the level label, so each Title is finished by
                // appending the element name and the closing quote.
                string text = "";
                switch (h)
                {
                    case 0:
                        text += "\"一级";
                        break;
                    case 1:
                        text += "\"二级";
                        break;
                    case 2:
                        text += "\"三级";
                        break;
                    case 3:
                        text += "\"四级";
                        break;
                    case 4:
                        text += "\"五级";
                        break;
                    case 5:
                        text += "\"六级";
                        break;
                    case 6:
                        text += "\"七级";
                        break;
                    default:
                        break;
                }
                // Code is the element character followed by the level number h+1, so h=2 gives a
                // code ending in 3. Icon is fixed per element, from "001" to "006".
                switch (i)
                {
                    case 0:
                        textJson += "\"Title\":" +text + "风元素\"," ;
                        textJson += "\"Code\":" + "\"风" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"001\",";
                        break;
                    case 1:
                        textJson += "\"Title\":" + text + "火元素\",";
                        textJson += "\"Code\":" + "\"火" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"002\",";
                        break;
                    case 2:
                        textJson += "\"Title\":" + text + "雷元素\",";
                        textJson += "\"Code\":" + "\"雷" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"003\",";
                        break;
                    case 3:
                        textJson += "\"Title\":" + text + "金元素\",";
                        textJson += "\"Code\":" + "\"金" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"004\",";
                        break;
                    case 4:
                        textJson += "\"Title\":" + text + "水元素\",";
                        textJson += "\"Code\":" + "\"水" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"005\",";
                        break;
                    case 5:
                        textJson += "\"Title\":" + text + "土元素\",";
                        textJson += "\"Code\":" + "\"土" + (h + 1) + "\",";
                        textJson += "\"Icon\":" + "\"006\",";
                        break;
                    default:
                        break;
                }

                textJson += "\"ElementSystem\":" + i + ",";
                textJson += "\"Element\":" + 0 + ",";
                textJson += "\"AbilityIds\":" + "[0],";
                textJson += "\"Level\":" + (h + 1)  + ",";
                // Attack grows linearly with level: h=0 gives 10 and h=6 gives 70.
                textJson += "\"Attack\":" +  (h + 1) * 10 + ",";
                textJson += "\"BulletSpeed\":" + 100 + ",";
                textJson += "\"AttackSpeed\":" + "0.8" + ",";


                // Only element index 3 gets AttackStrategy 2; every other element gets 0. Each
                // object is closed with "}," here.
                if (i == 3)
                {
                    textJson += "\"AttackStrategy\":" + 2 + "},";
                }
                else
                {
                    textJson += "\"AttackStrategy\":" + 0 + "},";
                }
                
            }
        }
        // The closing bracket is added only in the printed text, after the last object's comma is
        // dropped; textJson itself never contains it.
        print(textJson.TrimEnd(',') + "]");
    }
}
