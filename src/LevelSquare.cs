using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows a level number on a label.
/// </summary>
public class LevelSquare : MonoBehaviour {
    public Text level;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setLevel(int a)
    {
        level.text = a.ToString();
    }
}
