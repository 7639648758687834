/*
 * Test behaviour: makes the Rigidbody kinematic, paints the material black, and shows the InnerXml
 * of a tiny parsed XML document in an OnGUI text area.
 */
using UnityEngine;
using System.Xml;
public class shaderTest : MonoBehaviour {
	string d;



    void Start()
    {
        GetComponent<Rigidbody>().isKinematic = true;
       GetComponent<Renderer>().material.color = new Color(0, 0, 0, 1);

      XmlDocument doc = new XmlDocument();
      doc.LoadXml("<m></m>");
      d = doc.InnerXml;
    }

	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        GUI.TextArea(new Rect(150, 100, 200, 200),d);
    }
}
