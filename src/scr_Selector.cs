/*
 * Switches a character's visible outfit by enabling one renderer in each category and disabling
 * the rest, driven from inspector buttons even in edit mode. AssignInspector first fills the
 * category lists from tagged direct children. ChangeOutFit then seeds Random with
 * customRandomSeed, runs the male or female pickers, and restores the previous Random state. The
 * female pickers share type, so pickType_Female must run before the suit and skin pickers. The
 * fields pick, count and oRenderer are scratch values that each picker overwrites.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class scr_Selector : MonoBehaviour {
    /// <summary>
    /// Chooses which lists GetReferences fills and which pickers ChangeOutFit runs; OTHER does
    /// neither.
    /// </summary>
    public MODETYPE _modeType;
    public enum MODETYPE { MALE, FEMALE, OTHER };
    /// <summary>
    /// 0 selects the trouser lists and 1 the skirt lists; it is set by pickType_Female and read by
    /// both female pickers.
    /// </summary>
    int type = 0;
    int hairtype = 0;
    int pick = 0;
    int count = 0;
    /// <summary>
    /// The same seed with the same list contents and order always gives the same outfit.
    /// </summary>
    public int customRandomSeed = 500;
    public List<GameObject> Suits;
    public List<GameObject> Heads;

    public List<GameObject> SuitTrousers;
    public List<GameObject> SkinTrousers;
    public List<GameObject> SuitSkirts;
    public List<GameObject> SkinSkirts;

    /// <summary>
    /// Each picker sets only the first Renderer found on an entry or its children, so every entry
    /// needs one, or setting enabled throws.
    /// </summary>
    Renderer oRenderer;
    int headType = 0;
    int headSkinTone = 0;
    /// <summary>
    /// Scans direct children only, by tag, and appends those not yet listed, so a second press adds
    /// nothing. OTHER collects nothing.
    /// </summary>
    private void GetReferences()
    {
        if (_modeType == MODETYPE.MALE)
        {
            foreach (Transform t in transform)
            {
                if (t.tag == "MaleSuit" && !Suits.Contains(t.gameObject))
                {
                    Suits.Add(t.gameObject);
                }

                if (t.tag == "MaleHead" && !Heads.Contains(t.gameObject))
                {
                    Heads.Add(t.gameObject);
                }
            }
        }
        else if (_modeType == MODETYPE.FEMALE)
        {
            foreach (Transform t in transform)
            {
                if (t.tag == "Female_SkinForTrousers" && !SkinTrousers.Contains(t.gameObject))
                {
                    SkinTrousers.Add(t.gameObject);
                }
                if (t.tag == "Female_SkinForSkirt" && !SkinSkirts.Contains(t.gameObject))
                {
                    SkinSkirts.Add(t.gameObject);
                }
                if (t.tag == "Female_TrouserSuit" && !SuitTrousers.Contains(t.gameObject))
                {
                    SuitTrousers.Add(t.gameObject);
                }
                if (t.tag == "Female_SkirtSuit" && !SuitSkirts.Contains(t.gameObject))
                {
                    SuitSkirts.Add(t.gameObject);
                }
            }
        }

    }

    /// <summary>
    /// Must be pressed before ChangeOutFit is used, because the pickers only touch objects already
    /// in the lists.
    /// </summary>
    [Button("Assign Inspector", ButtonSizes.Medium)]
    private void AssignInspector()
    {
        GetReferences();
    }



    [Button("ChangeSuite", ButtonSizes.Medium)]
    public void ChangeOutFit()
    {
        // Saved so that seeding here does not change the random sequence that other code sees
        // afterwards.
        Random.State originalRandState = Random.state;
        Random.InitState(customRandomSeed);
        if (_modeType == MODETYPE.MALE)
        {
            pickSuit();
            pickHead();
        }
        else if (_modeType == MODETYPE.FEMALE)
        {
            // Type first: suit and skin both branch on it, so a trouser suit always gets a trouser
            // skin and a skirt suit a skirt skin.
            pickType_Female();
            pickSuit_Female();
            pickSkin_Female();
        }
        // Puts back the state saved above, undoing the InitState call.
        Random.state = originalRandState;
    }

    [Button("ChangeRandom OutFit", ButtonSizes.Medium)]
    public void ChangeRandomOutFit()
    {
        // Integer Range excludes its maximum, so the seed is 0 to 9999. It is kept in the field,
        // so pressing ChangeSuite again reproduces the same outfit.
        customRandomSeed = Random.Range(0, 10000);
        ChangeOutFit();
    }
    private void pickSuit()
    {

        // Integer Range gives 0 to Count-1. With 3 suits and pick 1, index 1 is shown and 0 and 2
        // are hidden. With an empty list the loop does nothing.
        pick = Random.Range(0, Suits.Count);
        count = 0;
        foreach (GameObject suit in Suits)
        {
            if (count == pick)
            {

                oRenderer = suit.GetComponentInChildren<Renderer>();
                oRenderer.enabled = true;
            }

            else
            {
                oRenderer = suit.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            count++;

        }

    }


    private void pickType_Female()
    {
        // Gives 0 or 1 with equal chance.
        type = Random.Range(0, 2);
    }

    private void pickSkin_Female()
    {

        // Hides every skirt skin, then shows exactly one trouser skin.
        if (type == 0)
        {
            foreach (GameObject skin in SkinSkirts)
            {
                oRenderer = skin.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            pick = Random.Range(0, SkinTrousers.Count);
            count = 0;
            foreach (GameObject skin in SkinTrousers)
            {
                if (count == pick)
                {
                    oRenderer = skin.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = true;
                }

                else
                {
                    oRenderer = skin.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = false;
                }
                count++;

            }
        }


        // Mirror of the branch above: hides every trouser skin, then shows one skirt skin.
        if (type == 1)
        {
            foreach (GameObject skin in SkinTrousers)
            {
                oRenderer = skin.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            pick = Random.Range(0, SkinSkirts.Count);
            count = 0;
            foreach (GameObject skin in SkinSkirts)
            {
                if (count == pick)
                {
                    oRenderer = skin.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = true;
                }

                else
                {
                    oRenderer = skin.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = false;
                }
                count++;

            }
        }


    }


    private void pickSuit_Female()
    {
        // Hides every skirt suit before choosing among trouser suits, so only one suit of either
        // kind stays visible.
        if (type == 0)
        {

            foreach (GameObject suit in SuitSkirts)
            {
                oRenderer = suit.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            pick = Random.Range(0, SuitTrousers.Count);
            count = 0;
            foreach (GameObject suit in SuitTrousers)
            {
                if (count == pick)
                {

                    oRenderer = suit.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = true;
                }

                else
                {
                    oRenderer = suit.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = false;
                }
                count++;

            }
        }

        // Same pattern with the lists swapped: trouser suits hidden, one skirt suit shown.
        if (type == 1)
        {
            foreach (GameObject suit in SuitTrousers)
            {
                oRenderer = suit.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            pick = Random.Range(0, SuitSkirts.Count);
            count = 0;
            foreach (GameObject suit in SuitSkirts)
            {
                if (count == pick)
                {
                    oRenderer = suit.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = true;
                }

                else
                {
                    oRenderer = suit.GetComponentInChildren<Renderer>();
                    oRenderer.enabled = false;
                }
                count++;

            }
        }
    }

    private void pickHead()
    {
        pick = Random.Range(0, Heads.Count);
        // Records the index of the chosen head.
        headSkinTone = pick;
        count = 0;
        foreach (GameObject head in Heads)
        {
            if (count == pick)
            {

                oRenderer = head.GetComponentInChildren<Renderer>();
                oRenderer.enabled = true;
            }

            else
            {
                oRenderer = head.GetComponentInChildren<Renderer>();
                oRenderer.enabled = false;
            }
            count++;
        }

        return;
    }

}
