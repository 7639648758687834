/*
 * Shows a reward display for a doll. ShowDoll loads the doll prefab under this object, scales in
 * its backdrop sprites and stars, and sets isShowing. Hide scales everything out and sets
 * isHiding, and Update then destroys the doll and clears both flags. While time is positive, Hide
 * does nothing.
 */
using UnityEngine;

public class ShowDollCtrl : MonoBehaviour
{

    private GameObject doll;
    public GameObject[] stars;
    public GameObject sp1;
    public GameObject sp2;
    public GameObject tnew;
    public GameObject title;
    public bool isShowing;
    public bool isHiding;
    private float time;
    private float hideTime;

    void Start()
    {
        sp1.transform.localScale = new Vector3(0, 0, 0);
        sp2.transform.localScale = new Vector3(0, 0, 0);
        tnew.transform.localScale = new Vector3(0, 0, 0);
        title.transform.localScale = new Vector3(0, 0, 0);
        // Expects at least five entries in stars.
        for (int i = 0; i < 5; i++)
        {
            stars[i].transform.localScale = new Vector3(0, 0, 0);
        }
    }

    public void ShowDoll(string name, bool isnew, int starnumber)
    {
        doll = Instantiate(Resources.Load("ShowDoll/" + name)) as GameObject; 
        // Reparenting keeps the world scale, so the prefab's own local scale is stored and put
        // back afterwards.
        Vector3 mscale = doll.transform.localScale; 
        doll.transform.parent = this.transform;
        iTween.ScaleTo(sp1, new Vector3(1, 1, 1), 0.1f);
        iTween.ScaleTo(sp2, new Vector3(1, 1, 1), 0.1f);
        doll.transform.localPosition = new Vector3(0,0,0);
        doll.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1); 
        doll.transform.localScale = mscale;
        time = 0;
        hideTime = 0.5f;
        if (isnew)
        {
            iTween.ScaleTo(tnew, new Vector3(1, 1, 1), 0.1f);
            // For a new doll, Hide is blocked for one second because it returns while time is
            // above zero.
            time = 1;
        }
        for (int i = 0; i < stars.Length; i++)
        {
            iTween.ScaleTo(stars[i], iTween.Hash("time", 1, "x", 1, "y", 1, "z", 1, "easeType", iTween.EaseType.easeOutElastic));
            stars[i].GetComponent<tk2dSprite>().color = new Color(0.2f, 0.2f, 0.2f, 1);

        }
        // All stars start dim grey, then the first starnumber are set to white, so starnumber must
        // not exceed stars.Length.
        for (int i = 0; i < starnumber; i++)
        {
            stars[i].GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
        }
        title.transform.localScale = new Vector3(1f, 1f, 1f);
        isShowing = true;
        WelbeVel.Rateme.RatemeLevelHandler.GetInstance().CompleteLevelWithoutDialog(name);
    }

    public void Hide()
    {
        if (time > 0)
        {
            return;
        }
        iTween.ScaleTo(doll, new Vector3(0, 0, 0), 1);
        iTween.ScaleTo(sp1, new Vector3(0, 0, 0), 1);
        iTween.ScaleTo(sp2, new Vector3(0, 0, 0), 0);
        iTween.ScaleTo(tnew, new Vector3(0, 0, 0), 1);
        isHiding = true;
        for (int i = 0; i < stars.Length; i++)
        {
            iTween.ScaleTo(stars[i], iTween.Hash("time", 1, "x", 0, "y", 0, "z", 0));
        }
    }

    void Update()
    {
        time -= Time.deltaTime;
        if (isHiding)
        {
            hideTime -= Time.deltaTime;
            // hideTime was set to 0.5 in ShowDoll, so the doll is removed 0.5 s after Hide.
            if (hideTime <= 0)
            {
                Destroy(doll);
                isShowing = false;
                isHiding = false;
                title.transform.localScale = new Vector3(0, 0, 0);

            }
        }
    }

}
