/*
 * Holds per-car state for a grid puzzle: grid column and row (right, top), orientation, move
 * direction, length value, sort value, element and score, which other scripts read and write
 * through getters and setters. The car can recompute its column or row from its local position by
 * asking the GamePlay object's getMatrixLoc. Mouse and trigger events go to ancestor objects
 * through SendMessageUpwards. A press in state 2 sends ClickCar with this car. A release in state
 * 1, or touching another car, sends MoveDone.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {

    /// <summary>
    /// right and top stay 0 until a setter or setRightByPos/setTopByPos assigns them.
    /// </summary>
    private bool horizontal = false;
    private int right, top;
    private int sortVal;
    public bool moving = false;
    private int value;
    private int way;
    private int element;
    private int score;

    // Use this for initialization
    void Start () {
        score = 0;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setScore(int a)
    {
        score = a;
    }
    public int getScore()
    {
        return score;
    }
    public void setElement(int x)
    {
        element = x;
    }
    public int getElement()
    {
        return element;
    }
    public void move(float x, float y)
    {
        // Each call covers Time.deltaTime*10 of the remaining gap, so it must be called every
        // frame to arrive. At 60 fps that is about 0.17 of the gap per call. Lerp clamps t to 1,
        // so a frame of 0.1 s or longer snaps straight to the target. z is kept unchanged.
        this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector3(x, y, this.transform.localPosition.z), Time.deltaTime * 10);
    }

    public void setRight(int x)
    {
        right = x;
    }
    public void setTop(int x)
    {
        top = x;
    }
    public int getRight()
    {
        return right;
    }
    public int getTop()
    {
        return top;
    }
    public void setRightByPos()
    {
        float pos;
        // The probe point is the car's x plus an offset: 0.8208 for value other than 3, and 1.2528
        // for value 3. getMatrixLoc maps that point to a cell, and only its column (arr[0]) is
        // kept. For example, a car at x = 1 with value 2 is looked up at x = 1.8208.
        if (value != 3)//car threecell
        {
            pos = transform.localPosition.x + 0.8208f;
            int[] arr = GameObject.Find("GamePlay").GetComponent<GamePlay>().getMatrixLoc(pos, transform.localPosition.y);
            right = arr[0];
        }
        else
        {
            pos = transform.localPosition.x + 1.2528001f;
            int[] arr = GameObject.Find("GamePlay").GetComponent<GamePlay>().getMatrixLoc(pos, transform.localPosition.y);
            right = arr[0];
        }
    }
    public void setTopByPos()
    {
        float pos;
        // Same scheme on the y axis, with 0.43 or 0.86 added for value 3, and only the row
        // (arr[1]) kept.
        if (value != 3)
        {
            pos = transform.localPosition.y + 0.43f;
            int[] arr = GameObject.Find("GamePlay").GetComponent<GamePlay>().getMatrixLoc(transform.localPosition.x, pos);
            top = arr[1];
        }
        else
        {
            pos = transform.localPosition.y + 0.86f;
            int[] arr = GameObject.Find("GamePlay").GetComponent<GamePlay>().getMatrixLoc(transform.localPosition.x, pos);
            top = arr[1];
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Enter");
        // Only triggers from objects tagged "car" or "mainCar" end the move; other colliders are
        // ignored.
        if (collision.gameObject.tag == "car" || collision.gameObject.tag == "mainCar")
            SendMessageUpwards("MoveDone"); // Gửi tín hiệu di chuyển xe
    }
   
    void OnMouseDrag()
    {
   
    }

    void OnMouseDown()
    {
        // GamePlay is found by name on every click, and the press is forwarded only when its state
        // is 2.
        if (GameObject.Find("GamePlay").GetComponent<GamePlay>().getState() == 2) //state = 2. click car
            SendMessageUpwards("ClickCar", gameObject);// Di chuyển xe
    }

    void OnMouseUp()
    {
        // Release ends a move only in state 1, so in click mode (state 2) MoveDone comes from
        // collisions instead.
        if (GameObject.Find("GamePlay").GetComponent<GamePlay>().getState() == 1) // state = 1 drag click
            SendMessageUpwards("MoveDone");
    }

    //tra gia tri true neu xe nam ngang
    public void setHorizontal(bool a)
    {
        horizontal = a;
    }
    public bool getHorizontal()
    {
        return horizontal;
    }
    public void setMove(bool a)
    {
        moving = a;
    }
    //huong di chuyen cua xe
    public void setWay(int x)
    {
        way = x;
    }
    public int getWay()
    {
        return way;
    }
    public bool getMove()
    {
        return moving;
    }
    //tra ve so cot cua xe
    public void setValue(int a)
    {
        value = a;
    }
    public int getValue()
    {
        return value;
    }
    
    //gia tri sap xep
    public void setSortVal(int a)
    {
        sortVal = a;
    }
    public int getSortVal()
    {
        return sortVal;
    }
}
