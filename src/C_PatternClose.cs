/*
 * Dresses a character in a numbered suit by scanning five sprite lists for sprites whose
 * underscore-separated names begin with that suit number, then putting each match on the head,
 * body or held-item renderer according to the third name field. Leg sprites come from a separate
 * list, looked up by the exact name "<suit>_2". In OnPeppa mode each placed part also gets a
 * per-suit position, scale and rotation from a serialized table indexed by suit minus one. Awake
 * publishes the component through a static Instance field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class C_PatternClose : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so when several of these components exist, whichever awakes last is the one
    /// reachable here.
    /// </summary>
    public static C_PatternClose Instance;

    public GameObject mv_head;
    public GameObject mv_body ;
    public GameObject mv_thing;
    /// <summary>
    /// Every object in this list gets the same leg sprite and, in OnPeppa mode, the same local
    /// position.
    /// </summary>
    public List<GameObject> ml_leg = new List<GameObject>();
    /// <summary>
    /// Names are split on underscores: field 0 must equal the suit number and field 2 picks the
    /// slot ("1" head, "2" body, "4" held thing), so "3_a_2" with suit 3 goes to the body; other
    /// slot values are ignored, and a matching name with fewer than three fields throws
    /// IndexOutOfRangeException.
    /// </summary>
    public List<Sprite> ml_Top1Items = new List<Sprite>();
    public List<Sprite> ml_Top2Items = new List<Sprite>();
    public List<Sprite> ml_Top3Items = new List<Sprite>();
    public List<Sprite> ml_Top4Items = new List<Sprite>();
    public List<Sprite> ml_Top5Items = new List<Sprite>();
    /// <summary>
    /// Searched only by exact sprite name in f_FindSprite, never parsed.
    /// </summary>
    public List<Sprite> ml_BottomItems = new List<Sprite>();
    public C_Enums.Type type;

    /// <summary>
    /// Indexed by suit minus one, so suit 1 reads element 0, and the list needs at least as many
    /// entries as the highest suit used or the lookup throws ArgumentOutOfRangeException; the
    /// entry's own name field plays no part in that lookup.
    /// </summary>
    public List<C_Properties> ml_OnPeppaPositionItem = new List<C_Properties>();
    private void Awake()
    {
        Instance = this;
    }


    /// <summary>
    /// Lists are scanned in order Top1 to Top5, so when several lists match the same slot the later
    /// list's sprite overwrites the earlier one; slots with no match keep their previous sprite and
    /// transform.
    /// </summary>
    public void f_DressPattern(int suit)
    {
        // Only hides the body's parent renderer; nothing here turns it back on when the condition
        // is false, so it stays hidden across later calls.
        if (C_Scene3Controll.mv_need_suit != 1 && type == C_Enums.Type.OnPeppa)
        {
            mv_body.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
        }

        for (int i = 0; i < ml_Top1Items.Count; i++)
        {
            string[] info = f_Parse(ml_Top1Items[i].name);
            if (info[0].Equals(suit.ToString()))
            {
                switch (info[2])
                {
                    case "1":
                        mv_head.GetComponent<SpriteRenderer>().sprite = ml_Top1Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.headdress);
                        }
                        else
                        {

                        }
                        break;
                    case "2":
                        mv_body.GetComponent<SpriteRenderer>().sprite = ml_Top1Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.body);
                        }
                        else
                        {

                        }
                        break;
                    case "4":
                        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_Top1Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.hand);
                        }
                        else
                        {

                        }
                        break;
                }
            }
        }

        for (int i = 0; i < ml_Top2Items.Count; i++)
        {
            string[] info = f_Parse(ml_Top2Items[i].name);
            if (info[0].Equals(suit.ToString()))
            {
                switch (info[2])
                {
                    case "1":
                        mv_head.GetComponent<SpriteRenderer>().sprite = ml_Top2Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.headdress);
                        }
                        else
                        {

                        }
                        break;
                    case "2":
                        mv_body.GetComponent<SpriteRenderer>().sprite = ml_Top2Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.body);
                        }
                        else
                        {

                        }
                        break;
                    case "4":
                        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_Top2Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.hand);
                        }
                        else
                        {

                        }
                        break;
                }
            }
        }

        for (int i = 0; i < ml_Top3Items.Count; i++)
        {
            string[] info = f_Parse(ml_Top3Items[i].name);
            if (info[0].Equals(suit.ToString()))
            {
                switch (info[2])
                {
                    case "1":
                        mv_head.GetComponent<SpriteRenderer>().sprite = ml_Top3Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.headdress);
                        }
                        else
                        {

                        }
                        break;
                    case "2":
                        mv_body.GetComponent<SpriteRenderer>().sprite = ml_Top3Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.body);
                        }
                        else
                        {
                            // Only a Top3 body outside OnPeppa mode is nudged, and the shift is
                            // added rather than assigned, so two calls with a matching Top3 body
                            // raise it by 1.4 in total.
                            mv_body.transform.localPosition += new Vector3(0f, 0.7f, 0f);
                        }
                        break;
                    case "4":
                        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_Top3Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.hand);
                        }
                        else
                        {

                        }
                        break;
                }
            }
        }

        for (int i = 0; i < ml_Top4Items.Count; i++)
        {
            string[] info = f_Parse(ml_Top4Items[i].name);
            if (info[0].Equals(suit.ToString()))
            {
                switch (info[2])
                {
                    case "1":
                        mv_head.GetComponent<SpriteRenderer>().sprite = ml_Top4Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.headdress);
                        }
                        else
                        {

                        }
                        break;
                    case "2":
                        mv_body.GetComponent<SpriteRenderer>().sprite = ml_Top4Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.body);
                        }
                        else
                        {

                        }
                        break;
                    case "4":
                        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_Top4Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.hand);
                        }
                        else
                        {

                        }
                        break;
                }
            }
        }

        for (int i = 0; i < ml_Top5Items.Count; i++)
        {
            string[] info = f_Parse(ml_Top5Items[i].name);
            if (info[0].Equals(suit.ToString()))
            {
                switch (info[2])
                {
                    case "1":
                        mv_head.GetComponent<SpriteRenderer>().sprite = ml_Top5Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.headdress);
                        }
                        else
                        {

                        }
                        break;
                    case "2":
                        mv_body.GetComponent<SpriteRenderer>().sprite = ml_Top5Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.body);
                        }
                        else
                        {

                        }
                        break;
                    case "4":
                        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_Top5Items[i];
                        if (type == C_Enums.Type.OnPeppa)
                        {
                            f_SetPartProperty(suit, C_Enums.typeItems.hand);
                        }
                        else
                        {

                        }
                        break;
                }
            }
        }

        // When no bottom sprite has the name, f_FindSprite returns null and each leg renderer ends
        // up with no sprite.
        for (int i = 0; i < ml_leg.Count; i++)
            ml_leg[i].GetComponent<SpriteRenderer>().sprite = f_FindSprite(suit + "_2");

        // Leg placement runs in OnPeppa mode whether or not a leg sprite was found.
        if (type == C_Enums.Type.OnPeppa)
        {
            f_SetPartProperty(suit, C_Enums.typeItems.boots);
        }
        else
        {

        }
    }

    /// <summary>
    /// Linear scan returning the first sprite whose name matches exactly, or null when none does or
    /// the list is empty.
    /// </summary>
    private Sprite f_FindSprite(string name)
    {
        for (int i = 0; i < ml_BottomItems.Count; i++)
            if (ml_BottomItems[i].name.Equals(name)) return ml_BottomItems[i];
        
        return null;
    }

    /// <summary>
    /// The parameter named type hides the component's type field inside this method, so the switch
    /// tests the part kind, not the mode. Each case reads table entry suit minus one.
    /// </summary>
    private void f_SetPartProperty(int suit, C_Enums.typeItems type)
    {
        switch (type)
        {
            case C_Enums.typeItems.body:
                // The Vector2 converts to a Vector3 with z set to 0, so this also resets the
                // body's local z.
                mv_body.transform.localPosition = ml_OnPeppaPositionItem[suit - 1].mp_body;
                // The scale's z also becomes 0 after the Vector2 conversion.
                mv_body.transform.localScale = ml_OnPeppaPositionItem[suit - 1].ms_body;
                break;

            case C_Enums.typeItems.boots:
                for (int i = 0; i < ml_leg.Count; i++)
                {
                    ml_leg[i].transform.localPosition = ml_OnPeppaPositionItem[suit - 1].mp_leg;
                }

                break;

            case C_Enums.typeItems.hand:
                mv_thing.transform.localPosition = ml_OnPeppaPositionItem[suit - 1].mp_thing;
                mv_thing.transform.localScale = ml_OnPeppaPositionItem[suit - 1].ms_thing;
                // The x and y come from eulerAngles, the world rotation, while only z is taken
                // from the table and everything is written as a local rotation.
                mv_thing.transform.localEulerAngles = new Vector3(mv_thing.transform.eulerAngles.x,
                    mv_thing.transform.eulerAngles.y, ml_OnPeppaPositionItem[suit - 1].mr_z);
                break;

            case C_Enums.typeItems.headdress:
                mv_head.transform.localPosition = ml_OnPeppaPositionItem[suit - 1].mp_head;
                mv_head.transform.localScale = ml_OnPeppaPositionItem[suit - 1].ms_head;
                break;
        }
    }

    /// <summary>
    /// Splits on every underscore with no trimming, so "2_a_4" gives ["2","a","4"] and a name with
    /// no underscore gives a single-element array.
    /// </summary>
    public string[] f_Parse(string name)
    {
        return name.Split('_');
    }
}

/// <summary>
/// Serializable so Unity can show and save these entries inside the list on the component; Header
/// only groups the fields in the inspector.
/// </summary>
[Serializable]
public class C_Properties
{
    public C_Enums.Suits name;
    [Header("Position")] public Vector2 mp_head;
    public Vector2 mp_body;
    public Vector2 mp_thing;
    public Vector2 mp_leg;

    [Header("Scale")] public Vector2 ms_head;
    public Vector2 ms_body;
    public Vector2 ms_thing;

    /// <summary>
    /// Written as the held item's local z rotation in Unity's Euler angles, which are in degrees.
    /// </summary>
    [Header("Rotation")] public float mr_z;
}
