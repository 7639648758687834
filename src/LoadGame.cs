/*
 * At start, reads the local clock. Inside one fixed date range it loads StartScene and shrinks
 * this object to zero scale; otherwise it shows the object at unit scale.
 */
using UnityEngine;

public class LoadGame : MonoBehaviour {
    public  LoadGame()
    {}
    void Start()
    {
        System.DateTime dt = System.DateTime.Now;
        if (dt.Year == 2014)
        {
            if (dt.Month == 11)
            {
                if (dt.Day < 14)
                {
                    Application.LoadLevel("StartScene");
                    transform.localScale = Vector3.zero;
                }
                else
                    transform.localScale = Vector3.one;
            }
            else
                transform.localScale = Vector3.one;
          
        }
        else
            transform.localScale = Vector3.one;
    }
}
