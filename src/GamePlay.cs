/*
 * Runs one level of a sliding-car puzzle on a 6×6 grid. Start reads the level's car codes from a
 * JSON resource, spawns the car prefabs and records their cells in valueMatrix and carMatrix;
 * Update then acts as a state machine over IDLE, HOLDING, MOVE_DONE, HINT, MOVING and WIN.
 * Grabbing a car (ClickCar) measures its free span with checkBlock, HOLDING drags it inside that
 * span, and MoveDone hands over to MOVE_DONE, which snaps the car to cells, rewrites the matrices
 * and pushes the reverse slide onto moveList. Hints come from a breadth-first search (FindWay)
 * over copies of valueMatrix, whose path HINT replays, while undo pops moveList and replays it
 * through MOVING. done scores the finish, saves best moves and stars in PlayerPrefs, and the other
 * public methods reload or leave the scene or show ads that grant extra hints.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class GamePlay : MonoBehaviour {

	/// <summary>
	/// State codes held in state; Update switches on them each frame, and the public handlers check
	/// for IDLE or WIN before acting.
	/// </summary>
	private const int HOLDING = 1; //trang thai giu xe
	private const int IDLE = 2;//trang thai khong lam gi
	private const int MOVE_DONE = 3;//trang thai ket thuc viec di chuyen
	private const int HINT = 4;//trang thai show buoc di
	private const int MOVING = 5;//tham thai undo hoac hint
	private const int WIN = 6;// trang thai win
	private const int THINKING = 7; // trang thai hint

	public Text move; //noi hien thi so nuoc di
	public Text record;//noi hien thi so nuoc di it nhat
	public Text max; //noi hien thi so nuoc toi da
	public Text type; //noi hien thi loai mode
	public Text level; // noi hien thi level choi
	public Text sp_move; //noi hien thi so nuoc di trong man hinh win
	public Text sp_pfm; //noi hien thi so nuoc di toi da trong man hinh win

	/// <summary>
	/// Shown move counter; raised by each drag that changes cells, each replayed hint step and the
	/// final move in done, and lowered by undo.
	/// </summary>
	int moveT; //so nuoc di
	/// <summary>
	/// Best move count saved for this level; Start sets it to 100 when nothing is saved, so done
	/// then saves any finish under 100 moves.
	/// </summary>
	int recordT; // nuoc di trong console
	int maxT; //so nuoc toi da
	/// <summary>
	/// These four bounds sit near the board's outer edges: column 5's centre is 2.177 and half a
	/// cell is 0.432, giving 2.609 against MAX_RIGHT; row 0's centre 1.15 plus 0.43 gives 1.58
	/// against MAX_TOP.
	/// </summary>
	const float MAX_TOP=1.6f; //vi tri gioi han tren
	const float MAX_BOTTOM=-3.6f;//vi tri gioi han duoi
	const float MAX_LEFT=-2.57f;//vi tri gioi han trai
	const float MAX_RIGHT=2.6f;//vi tri gioi han phai
	int state; //state trang thai hien tai
	public GameObject hCar;//prefab xe nam ngang cho 2
	public GameObject vCar;//prefab xe nam doc default 3
	public GameObject topG; //vitri dac biet de bo xe ha door
	public GameObject mCar; //prefab xe chinh cho 2
	public GameObject hintPanel;//panel hien thi xe se di;
	/// <summary>
	/// Centre of each cell, indexed [column, row] with row 0 at the top: locations[j,i] = (-2.143 +
	/// 0.864·j, 1.15 - 0.86·i); getMatrixLoc maps a point back to these indexes.
	/// </summary>
	private Vector3[,] locations = new Vector3[6, 6]; //ma tran vi tri;

	GameObject holdedCar;//luu xe dang giu
	GameObject t;
	int way; // huong di chuyen
	GameObject mainCar; //lưu lại xe chính
	Movement moving;
	bool busy;

	GameObject[] cars;//mang luu lai tat ca xe

	public AudioSource sound; //âm thanh khi click button
	public AudioSource music; //âm thanh nhac nen
	Stack<Movement> moveList; //ngan xep chua cac thong so move
	/// <summary>
	/// Cell codes, indexed [column, row]: 0 empty, 1 the main car, 2 a two-cell car, 3 a three-cell
	/// car. The code doubles as the car length, so "value != 3" means a two-cell car.
	/// </summary>
	int[,] valueMatrix = new int[6,6]; //ma tran luu ket qua
	/// <summary>
	/// Car object per cell, written at spawn and by drags.
	/// </summary>
	GameObject[,] carMatrix = new GameObject[6,6]; //ma tran luu
	/// <summary>
	/// Offset along the car's axis between the pointer and the car's centre, set at grab time so
	/// the car does not jump to the pointer; reset whenever a drag is clamped at a limit.
	/// </summary>
	float delta;

	/// <summary>
	/// Right column (horizontal cars) and top row (vertical cars) of the last car passed to
	/// checkBlock.
	/// </summary>
	int rightC;
	int topC;
	public GameObject successPanel; //noi luu thong tin panel
	/// <summary>
	/// Move count that earns three stars, read from the level's "level" entry.
	/// </summary>
	int perfectMove; //so nuoc di toi da

	public Toggle sp_star2;
	public Toggle sp_star3;

	JsonData itemData; //luu toan bo du lieu level
	string typeT; //loai mode
	string fileName; //ten file mode
	int carCount; //so luong xe
	int levelT; //level choi hien tai
	bool winT; //kiem tra co win chua
	bool clickable; //kiem tra co the click chon xe
	GameObject hintCar; //luu xe hint
	/// <summary>
	/// sT and eT are never read.
	/// </summary>
	int sT; //reverse thoi gian
	int eT; //reverse thoi gian
	int hintC; //so luong hint
	TimeCount tc; //thoi gian 
	public Text hintc; // hien thi hint conut
	public GameObject btnWatchVideo; //button xem video
	//cac bien dieu kien can thiet khi di chuyen xe
	float left;
	float right;
	float bottom;
	float top;
	int[] locL;
	int[] locR;
	int[] locT;
	int[] locB;
	/// <summary>
	/// Edges of the held car at the start of the current frame (centre ± half length); MOVE_DONE
	/// reads the last values to choose the cell to snap to.
	/// </summary>
	float borderRight;
	float borderLeft;
	float borderTop;
	float borderBot;
	/// <summary>
	/// Room left between the car's edge and its limit on each side, measured when the car is
	/// grabbed; a drag step may not exceed it.
	/// </summary>
	float rightR;
	float leftR;
	float botR;
	float topR;
	/// <summary>
	/// World coordinate each edge of the held car may reach: a blocker's near edge, a board bound,
	/// or for the main car with a clear row a point past the board.
	/// </summary>
	float blockLeft;
	float blockRight;
	float blockBot;
	float blockTop;
	/// <summary>
	/// Cars and t are never assigned.
	/// </summary>
	Stack<GameObject> Cars;
	/// <summary>
	/// Path returned by FindWay; findHint drops its first entry and HINT consumes the rest from the
	/// front.
	/// </summary>
	LinkedList<Movement> moves;
	/// <summary>
	/// Hint step currently being animated: always the first node of moves.
	/// </summary>
	Movement hintM;
	/// <summary>
	/// Set when a rewarded video starts and cleared when it reports its result, whatever the
	/// result.
	/// </summary>
	bool videoShowed=false; //xac nhan xem den video hay chua
	/// <summary>
	/// Builds the level from the saved and static selection before any input is handled; state
	/// becomes IDLE only at the end.
	/// </summary>
	void Start () {
		winT = false;
		clickable = true;
		// Hint count is persisted under "hintC", starting at 5 on the first run.
		hintC = PlayerPrefs.GetInt("hintC", 5);
		hintc.text = hintC.ToString ();
		moveList = new Stack<Movement> ();
		moving = null;
		levelT = menu.levelT;
		level.text = (levelT + 1).ToString ();
		// Home.type picks the level file and label; any value outside 1–4 falls back to the easy
		// file.
		switch (Home.type) {
		case 1:
			fileName = "easy_level";
			typeT = "Easy";
			break;
		case 2:
			fileName = "normal_level";
			typeT = "Normal";
			break;
		case 3:
			fileName = "hard_level";
			typeT = "Hard";
			break;
		case 4:
			fileName = "random_level";
			typeT = "Random";
			break;
		default:
			fileName = "easy_level";
			typeT = "Easy";
			break;
		}
		// Save keys combine mode label and zero-based level, e.g. "Easy0" for the level shown as
		// 1: that key holds the best move count and the same key plus "s" holds the star rank.
		string t = typeT + levelT.ToString ();
		string sKey = t + "s";
		int rank = PlayerPrefs.GetInt (sKey);
		GameObject score = GameObject.Find ("score");
		// Rank 1 hides star children 2 and 3, rank 2 hides child 3, rank 3 keeps all, and 0 (never
		// solved) hides children 1 to 3.
		switch (rank) {
		case 1:
			score.transform.GetChild (3).gameObject.SetActive (false);
			score.transform.GetChild (2).gameObject.SetActive (false);
			break;
		case 2:
			score.transform.GetChild (3).gameObject.SetActive (false);
			break;
		case 3:
			
			break;
		default:
			score.transform.GetChild (1).gameObject.SetActive (false);
			score.transform.GetChild (2).gameObject.SetActive (false);
			score.transform.GetChild (3).gameObject.SetActive (false);
			break;
		}

		recordT =  PlayerPrefs.GetInt(t);
		if (recordT == 0) {
			recordT = 100;
		} else {
			record.text = recordT.ToString ();
		}

		type.text = typeT + " Mode";
		// The resource is a JSON array indexed by level; each entry has "level" (perfect move
		// count) and "map" (one code string per car).
		TextAsset tx = (TextAsset)Resources.Load (fileName, typeof(TextAsset));
		itemData = JsonMapper.ToObject (tx.ToString());
		perfectMove=int.Parse(itemData[levelT]["level"].ToString());
		max.text = perfectMove.ToString ();
		moveT = 0;
		move.text = moveT.ToString ();
		// One car per code in the level's map array.
		carCount = itemData [levelT] ["map"].Count;

		cars = new GameObject[carCount];
		busy = false;
		// Fills locations from the top-left cell centre (-2.143, 1.15), stepping 0.864 across and
		// 0.86 down, and empties both matrices.
		float x = -2.143f;
		float y = 1.15f;
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 6; j++) {
				valueMatrix [j, i] = 0;
				carMatrix [j, i] = null;
				locations [j,i] = new Vector3 (x + j * 0.864f, y -i * 0.86f);
			}
		}
	
		for (int i = 0; i < carCount; i++) {
			int a;
			int b;
			GameObject s;
			// Code characters: [0] '2' gives a two-cell car and anything else a three-cell car,
			// [1] the column a, [2] the row b counted from the bottom (5 - b turns it into a
			// top-based row), [3] '0' for horizontal and anything else for vertical.
			char[] tt = itemData [levelT] ["map"] [i].ToString ().ToCharArray ();
			if (tt [0] == '2') {
				a = int.Parse(tt[1].ToString());
				b = int.Parse(tt[2].ToString());
				if(tt[3]=='0') { //xe nam ngang
					// A horizontal two-cell car whose row digit is '3' becomes the main car (value
					// 1); e.g. code "2130" puts it in columns 1–2 of top-based row 2.
					if (tt [2] == '3') {
						// Adding half a cell (0.432) centres the car between columns a and a+1.
						s =Instantiate (mCar,new Vector2(locations [a, 5 - b].x+0.432f, locations [a, 5 - b].y), Quaternion.identity);

					} else {
						s =Instantiate (hCar,new Vector2(locations [a, 5 - b].x+0.432f, locations [a, 5 - b].y), Quaternion.identity);
					}
					s.GetComponent<CarScript> ().setHorizontal (true);
					int m;
					if (tt [2] == '3') {
						s.GetComponent<CarScript> ().setValue (1);
						for (m = a; m <= a+1; m++) {
							setMatrix (m, 5 - b, 1);
							setCar(m,5-b,s);
						}
						mainCar = s;
					} else {
						s.GetComponent<CarScript> ().setValue (2);
						for (m = a; m <= a+1; m++) {
							setMatrix (m, 5 - b, 2);
							setCar(m,5-b,s);
						}
					}
				}
				else{
					// Vertical two-cell car, rotated 90°; +0.43 centres it between row 5-b and the
					// row above it, 4-b, which are the cells marked below. Vertical cars keep
					// CarScript's own horizontal flag.
					s = Instantiate (hCar, new Vector2 (locations [a, 5 - b].x, locations [a, 5 - b].y+0.43f), Quaternion.Euler(new Vector3(0,0,90)));
					s.GetComponent<CarScript> ().setValue (2);
				
					for (int j = 5 - b; j >= 4 - b; j--) {
						setMatrix (a, j, 2);
						setCar (a, j, s);
					}
				}
			} else {
				a = int.Parse(tt[1].ToString());
				b = int.Parse(tt[2].ToString());
				if(tt[3]=='0') { //xe dummies
					// A three-cell car centres on its middle cell, one cell (0.864) right of
					// column a, and covers a to a+2.
					s = Instantiate(vCar, new Vector2(locations [a, 5 - b].x+0.864f, locations [a, 5 - b].y), Quaternion.identity);
					s.GetComponent<CarScript>().setHorizontal(true);
					s.GetComponent<CarScript> ().setValue (3);
					for (int j = a; j <= (a+2); j++) {
						setMatrix (j, 5 - b, 3);
						setCar(j,5-b,s);
					}
				}
				else{ 
					// Vertical three-cell car, centred one row above its anchor and covering rows
					// 5-b up to 3-b.
					s = Instantiate(vCar, new Vector2(locations [a, 5 - b].x, locations [a, 5 - b].y+0.86f), Quaternion.Euler(new Vector3(0,0,90)));
					s.GetComponent<CarScript> ().setValue (3);
					for (int j = 5 - b; j >= 3- b; j--) {
						setMatrix (a, j, 3);
						setCar(a,j,s);
					}
				
				}
			}
			// With worldPositionStays false the spawn position becomes localPosition, which all
			// later grid arithmetic reads.
			s.transform.SetParent (gameObject.transform, false);
			s.GetComponent<CarScript>().setElement (i);
			s.GetComponent<CarScript>().setSortVal(0);
			cars [i] = s;
		}
		// Derives each car's right column or top row from its centre. A two-cell car centred at
		// column a+0.5 plus 0.8208 (0.95 of a cell) lands at a+1.45, which rounds to a+1; a
		// three-cell car adds 1.2528 (1.45 cells) from a+1 to reach a+2.
		for (int i = 0; i < carCount; i++) {
			if (cars [i].GetComponent<CarScript> ().getHorizontal ()) {
				if (cars [i].GetComponent<CarScript> ().getValue () != 3) {
					float newLocx = cars [i].GetComponent<Transform> ().localPosition.x + 0.8208f;
					int[] a = getMatrixLoc (newLocx, cars [i].GetComponent<Transform> ().localPosition.y);
					cars [i].GetComponent<CarScript> ().setRight (a [0]);
				} else {
					float newLocx = cars [i].GetComponent<Transform> ().localPosition.x + 1.2528001f;
					int[] a = getMatrixLoc (newLocx, cars [i].GetComponent<Transform> ().localPosition.y);
					cars [i].GetComponent<CarScript> ().setRight (a [0]);
				}
			} else {
				if (cars [i].GetComponent<CarScript> ().getValue () != 3) {
					// Half a row up from a vertical two-cell car's centre is exactly its top row
					// 4-b; the three-cell version adds a full row to reach 3-b.
					float newLoc = cars [i].GetComponent<Transform> ().localPosition.y + 0.43f;
					int[] a = getMatrixLoc (cars [i].GetComponent<Transform> ().localPosition.x, newLoc);
					cars [i].GetComponent<CarScript>().setTop (a [1]);
				} else {
					float newLoc = cars [i].GetComponent<Transform> ().localPosition.y + 0.86f;
					int[] a = getMatrixLoc (cars [i].GetComponent<Transform> ().localPosition.x, newLoc);
					cars [i].GetComponent<CarScript>().setTop (a [1]);
				}
			}
		}
		state = IDLE;
		Debug.Log ("levelT "+levelT);
		Debug.Log ("Max    "+PlayerPrefs.GetInt("maxCountItem",0));

	}
	/// <summary>
	/// Per-frame dispatch on state: HOLDING drags, MOVE_DONE snaps and records, HINT and MOVING
	/// animate stored slides. busy and clickable are set by every branch so a grab cannot start
	/// mid-action.
	/// </summary>
	void Update () {
		if (state == HOLDING) {
			clickable = false;
			if (holdedCar != null && !winT) {
				// The pointer is converted to world space and compared with the car's
				// localPosition.
				Vector2 point = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
				if ((holdedCar.GetComponent<CarScript> ().getHorizontal ())) {
					if (holdedCar.GetComponent<CarScript> ().getValue () != 3) {
						// Half length is 0.864 for a two-cell car (1.728 wide) and 1.296 for a
						// three-cell car.
						borderRight = holdedCar.GetComponent<Transform> ().localPosition.x + 0.864f;
						borderLeft = holdedCar.GetComponent<Transform> ().localPosition.x - 0.864f;
						if (Input.GetAxis ("Mouse X") > 0) { //để tránh xe chạy xuyên khối chặn bên phải
							// The move is taken only if the new right edge stays below blockRight
							// and the step beyond the current edge fits in rightR. Otherwise the
							// car is set flush at blockRight - half and delta is recomputed, so it
							// stays put until the pointer comes back. The car only moves in frames
							// where the "Mouse X" axis is nonzero.
							if (point.x - delta + 0.864f < blockRight && point.x - delta - borderRight + 0.864f <= rightR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (point.x - delta, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockRight - 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
								delta = point.x - holdedCar.GetComponent<Transform> ().localPosition.x;
							}
						} else if (Input.GetAxis ("Mouse X") < 0) { //để tránh xe chạy xuyên khối chặn bên trái
							// Mirror of the right-hand test: the new left edge must stay above
							// blockLeft, and the step must fit in leftR.
							if (point.x - (0.864f + delta) > blockLeft && borderLeft - point.x + delta + 0.864f <= leftR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (point.x - delta, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockLeft + 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
								delta = point.x - holdedCar.GetComponent<Transform> ().localPosition.x;
							}
						}
					} else {
						borderRight = holdedCar.GetComponent<Transform> ().localPosition.x + 1.296f;
						borderLeft = holdedCar.GetComponent<Transform> ().localPosition.x - 1.296f;
						if (Input.GetAxis ("Mouse X") > 0) { //để tránh xe chạy xuyên khối chặn bên phải

							if (point.x - delta + 1.296f < blockRight && point.x - delta - borderRight + 1.296f <= rightR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (point.x - delta, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockRight - 1.296f, holdedCar.GetComponent<Transform> ().localPosition.y);
								delta = point.x - holdedCar.GetComponent<Transform> ().localPosition.x;
							}
						} else if (Input.GetAxis ("Mouse X") < 0) { //để tránh xe chạy xuyên khối chặn bên trái
							if (point.x - (delta + 1.296f) > blockLeft && borderLeft - point.x + delta + 1.296f <= leftR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (point.x - delta, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockLeft + 1.296f, holdedCar.GetComponent<Transform> ().localPosition.y);
								delta = point.x - holdedCar.GetComponent<Transform> ().localPosition.x;
							}
						}
					}
				} else {
					if (holdedCar.GetComponent<CarScript> ().getValue () != 3) {
						// Vertical cars use 0.86 (two-cell) or 1.29 (three-cell) as half length,
						// since rows are 0.86 high.
						borderBot = holdedCar.GetComponent<Transform> ().localPosition.y - 0.86f;
						borderTop = holdedCar.GetComponent<Transform> ().localPosition.y + 0.86f;

						if (Input.GetAxis ("Mouse Y") > 0) { //để tránh xe chạy xuyên khối trên
							if (point.y - delta + 0.86f <= blockTop && (point.y + 0.86f - borderTop - delta) < topR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, point.y - delta);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, blockTop - 0.86f);
								delta = point.y - holdedCar.GetComponent<Transform> ().localPosition.y;
							}
						} else if (Input.GetAxis ("Mouse Y") < 0) { //để tránh xe chạy xuyên khối dưới
							// A downward step is also taken only if the new top edge stays under
							// blockTop; otherwise the car stays where it is this frame.
							if (point.y - (0.86f + delta) > blockBot && borderBot - point.y + 0.86f + delta < botR) {
								if (point.y - delta + 0.86f < blockTop) {
									holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, point.y - delta);
								}
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, blockBot + 0.86f);
								delta = point.y - holdedCar.GetComponent<Transform> ().localPosition.y;
							}
						}
					} else {
						borderBot = holdedCar.GetComponent<Transform> ().localPosition.y - 1.29f;
						borderTop = holdedCar.GetComponent<Transform> ().localPosition.y + 1.29f;

						if (Input.GetAxis ("Mouse Y") > 0) { //để tránh xe chạy xuyên khối trên
							if (point.y - delta + 1.29f <= blockTop && (point.y + 1.29f - borderTop - delta) < topR) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, point.y - delta);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, blockTop - 1.29f);
								delta = point.y - holdedCar.GetComponent<Transform> ().localPosition.y;
							}
						} else if (Input.GetAxis ("Mouse Y") < 0) { //để tránh xe chạy xuyên khối dưới
							if (point.y - (1.29f + delta) > blockBot && borderBot - point.y + 1.29f + delta < botR) {
								if (point.y - delta + 1.29f < blockTop) {
									holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, point.y - delta);
								}
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, blockBot + 1.29f);
								delta = point.y - holdedCar.GetComponent<Transform> ().localPosition.y;
							}
						}
					}
				}
			}
			// busy stays true for the whole drag, so ClickCar ignores other cars until MOVE_DONE
			// finishes.
			busy=true;
		} else if (state == MOVE_DONE && !winT) {
			clickable = false;
			busy = true;
			if (holdedCar != null) {
				int undoShift=0;
				//tinh toan de di chuyen xe cho lai font neu nhu di chuyen sai vi tri;
				if (holdedCar.GetComponent<CarScript> ().getHorizontal()) {
					// Adding 0.5 moves a blocker's edge into a cell so getMatrixLoc rounds to a
					// column, e.g. the left edge of column k (centre - 0.432) becomes centre +
					// 0.068 and rounds to k; board bounds are left as they are.
					if (blockLeft != MAX_LEFT) {
						blockLeft += 0.5f;
					}
					if (blockRight != MAX_RIGHT) {
						blockRight += 0.5f;
					}
					// Row of a horizontal car never changes, so it is read from its centre.
					int row=getMatrixLoc(holdedCar.GetComponent<Transform>().localPosition.x,holdedCar.GetComponent<Transform>().localPosition.y) [1];
					int value=holdedCar.GetComponent<CarScript> ().getValue ();
					int newRight = getMatrixLoc(borderRight - 0.4f,holdedCar.GetComponent<Transform>().localPosition.y)[0];
					int oldRight= holdedCar.GetComponent<CarScript> ().getRight ();
					int newBlockLeft=getMatrixLoc (blockLeft, row) [0];
					int newBlockRight=getMatrixLoc(blockRight,row)[0];
					// Column under the right edge: an edge on a cell border gives that cell
					// (centre + 0.432 - 0.5 = centre - 0.068). newCenter2 does the same for the
					// left edge.
					int newCenter=getMatrixLoc(borderRight - 0.5f ,row)[0];
					int newCenter2=getMatrixLoc(borderLeft + 0.5f ,row)[0];
					// Floors keep the right column at least length - 1 (2 for three-cell cars, 1
					// otherwise), so the car's cells stay on the board.
					if (value == 3 && newCenter < 2) {
						newCenter = 2;
					} else if (value != 3 && newCenter < 1) {
						newCenter = 1;
					} 
					// If the right column passed the blocker or the left column passed the left
					// limit, the car is pushed back against that side, using the board bound or
					// the blocker's cell.
					if (newCenter > newBlockRight) {
						if (blockRight == MAX_RIGHT) {
							if (value != 3) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockRight - 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockRight - 1.296f, holdedCar.GetComponent<Transform> ().localPosition.y);
							}
						} else {
							if (value != 3) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newBlockRight, row].x - 0.432f, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newBlockRight, row].x - 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
							}

						}
					} else if (newCenter2 < newBlockLeft) {
						if (blockLeft == MAX_LEFT) {
							if (value != 3) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockLeft + 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (blockLeft + 1.296f, holdedCar.GetComponent<Transform> ().localPosition.y);
							}
						} else {
							if (value != 3) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newBlockLeft, row].x + 0.432f, holdedCar.GetComponent<Transform> ().localPosition.y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newBlockLeft, row].x + 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y);
							}
						}
					
					} else {
						// Normal case: the car snaps so its right cell is newCenter, or one column
						// left when its right edge lies left of that cell's centre. E.g. two-cell
						// with newCenter 4 and borderRight 0.9 (column 4's centre is 1.313) gives
						// right column 3 and centre 0.449 - 0.432 = 0.017.
						if (value != 3) {
							if (newCenter > 2 && borderRight < locations [newCenter, row].x) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newCenter - 1, row].x - 0.432f, locations [newCenter - 1, row].y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newCenter, row].x - 0.432f, locations [newCenter - 1, row].y);
							}

						} else {
							if (newCenter > 3 && borderRight < locations [newCenter, row].x) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newCenter - 1, row].x - 0.864f, locations [newCenter - 1, row].y);
							} else {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [newCenter, row].x - 0.864f, locations [newCenter - 1, row].y);
							}
						}
					}
					// CarScript re-derives the right column from the snapped centre; that value,
					// not the estimate above, drives the matrix update.
					holdedCar.GetComponent<CarScript> ().setRightByPos ();
					newRight = holdedCar.GetComponent<CarScript> ().getRight ();
					// undoShift is negative when the car moved right. The undo record stores the
					// negated shift, so replaying it returns the car to where it started.
					undoShift = -(newRight - oldRight);
					//cau truc de hint
					if (value != 3) {
						// Marks the car's two new cells, then clears the ones it left. Moving
						// right, e.g. oldRight 2 to newRight 4 (undoShift -2), writes columns 4
						// and 3 and clears 2 and 1; moving left clears from newRight+1 up to the
						// old right column.
						for (int i = newRight; i >= newRight - 1; i--) {
							valueMatrix [i, row] = value;
							carMatrix [i, row] = holdedCar;
						}
						if (undoShift < 0) {
							for (int i = newRight - 2; i >= newRight + undoShift-1; i--) {
								valueMatrix [i, row] = 0;
								carMatrix [i, row] = null;
							}
						} else {
							for (int i = newRight + 1; i <= newRight + undoShift; i++) {
								valueMatrix [i, row] = 0;
								carMatrix [i, row] = null;
							}
						}
					} else {
						
						// Same update for a three-cell car, writing three cells and clearing from
						// newRight-3 when it moved right.
						for (int i = newRight; i >= newRight - 2; i--) {
							valueMatrix [i, row] = value;
							carMatrix [i, row] = holdedCar;
						}
						if (undoShift < 0) {
							for (int i = newRight-3; i >= newRight + undoShift-2; i--) {
								valueMatrix [i, row] = 0;
								carMatrix [i, row] = null;
							}
						} else {
							for (int i = newRight + 1; i <= newRight + undoShift; i++) {
								valueMatrix [i, row] = 0;
								carMatrix [i, row] = null;
							}
						}
					}
//					cac thong so xe 
					if (oldRight != newRight) {
					
						// A drop back into the same cells counts no move and pushes no record. The
						// record's target is the current centre shifted by undoShift cells, i.e.
						// the starting centre, and its move is undoShift.
						moveT = moveT + 1;
						move.text = moveT.ToString ();
						Movement temp = new Movement (holdedCar, new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x + undoShift * 0.864f, holdedCar.GetComponent<Transform> ().localPosition.y), undoShift);
						moveList.Push (temp);
					}
				} else { //xe nam doc
					// Vertical cars: the column is fixed, and the top row decides the snap.
					int oldTop = holdedCar.GetComponent<CarScript> ().getTop ();
					int col = getMatrixLoc (holdedCar.GetComponent<Transform> ().localPosition.x, holdedCar.GetComponent<Transform> ().localPosition.y) [0];
					// Row under the top edge, 0.1 inside the car, clamped so it is never above row
					// 0.
					int newTop = getMatrixLoc (holdedCar.GetComponent<Transform> ().localPosition.x , borderTop - 0.1f) [1];
					int value = holdedCar.GetComponent<CarScript>().getValue();
					if (newTop < 0) {
						newTop = 0;
					}
					// If the top edge is above row newTop's centre, the top cell becomes newTop
					// (centre offset 0.43 for two cells, 0.86 for three); otherwise it becomes the
					// row below.
					if (borderTop > locations [col, newTop].y) {
						holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [col, newTop].x,  locations [col, newTop].y-0.86f*(value-1)*0.5f);
					} else {
						holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations [col, newTop].x,  locations [col, newTop].y-0.86f*(value+1)*0.5f);
					}

					// Bottom-of-board clamps: a three-cell car's centre goes no lower than row 4
					// (rows 3–5); a two-cell car's no lower than midway between rows 4 and 5.
					if (value == 3) {
						if (holdedCar.GetComponent<Transform> ().localPosition.y < locations[col,4].y) {
							holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,4].x, locations[col,4].y);
						}
					} else {
						 
							if (holdedCar.GetComponent<Transform> ().localPosition.y < locations[col,5].y+0.43f) {
								Debug.Log ("=2 ");
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,5].x, locations[col,5].y+0.43f);
							}
						}
					// blockBot is the top edge of the car below; 0.5 lower lies inside it, so this
					// is that car's row, capped at 5. With no blocker it is row 5.
					int blockBottom =0;
					if (blockBot != MAX_BOTTOM) {
						 blockBottom = getMatrixLoc (col, blockBot - 0.5f) [1];
					} else {
						blockBottom = 5;
					}
					if (blockBottom > 5) {
						blockBottom = 5;
					}
					// Top clamps: a three-cell car's centre no higher than row 1 (rows 0–2), a
					// two-cell car's no higher than midway between rows 0 and 1. The car's centre
					// is then kept two rows (1.72) or one and a half rows (1.296) above the
					// blocker's centre.
					if (value == 3) {
						if (holdedCar.GetComponent<Transform> ().localPosition.y > locations[col,1].y) {
							holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,1].x, locations[col,1].y);
						}
						if (blockBot != MAX_BOTTOM) {
							if (holdedCar.GetComponent<Transform> ().localPosition.y < locations[col,blockBottom].y + 1.72f) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,blockBottom].x, locations[col,blockBottom].y + 1.72f);
							
							}
						}
					} else {
						if (holdedCar.GetComponent<Transform> ().localPosition.y > locations[col,0].y-0.43f) {
							holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,0].x, locations[col,0].y - 0.43f);
						}
						if (blockBot != MAX_BOTTOM) {
							if (holdedCar.GetComponent<Transform> ().localPosition.y < locations[col,blockBottom].y + 1.296f) {
								holdedCar.GetComponent<Transform> ().localPosition = new Vector2 (locations[col,blockBottom].x, locations[col,blockBottom].y + 1.296f);
							
							}
						}
					}
					// undoShift is positive when the car moved up, i.e. its top row shrank.
					holdedCar.GetComponent<CarScript> ().setTopByPos ();
					newTop = holdedCar.GetComponent<CarScript> ().getTop ();
					undoShift = -(holdedCar.GetComponent<CarScript>().getTop() - oldTop);
					// E.g. a two-cell car moved up from top 3 to 1 (undoShift 2): rows 1 and 2 are
					// written and rows 3 and 4 cleared. Moving down clears the rows between the
					// new top and the old one.
					if (value != 3) {
						for (int i = newTop; i <= newTop+1; i++) {
							valueMatrix [col, i] = value;
							carMatrix [col, i] = holdedCar;
						}
						if (undoShift > 0) {
							for (int i = newTop + 2; i <= newTop + undoShift + 1; i++) {
								valueMatrix [col, i] = 0;
								carMatrix [col, i] = null;
							}
						} else {
							for (int i = newTop - 1; i >= newTop+undoShift; i--) {
								valueMatrix [col, i] = 0;
								carMatrix [col, i] = null;
							}
						}
					} else {
						for (int i = newTop; i <= newTop+2; i++) {
							valueMatrix [col, i] = value;
							carMatrix [col, i] = holdedCar;
						}
						if (undoShift > 0) {
							for (int i = newTop + 3; i <= newTop + undoShift + 2; i++) {
								valueMatrix [col, i] = 0;
								carMatrix [col, i] = null;
							}
						} else {
							for (int i = newTop - 1; i >= newTop+undoShift; i--) {
								valueMatrix [col, i] = 0;
								carMatrix [col, i] = null;
							}
						}
					}
					// Record target is the centre moved back by undoShift rows; moving up two rows
					// gives y - 1.72, the start position.
					if (oldTop != newTop) {
						moveT = moveT + 1;
						move.text = moveT.ToString ();
						Movement temp = new Movement (holdedCar, new Vector2 (holdedCar.GetComponent<Transform> ().localPosition.x, holdedCar.GetComponent<Transform> ().localPosition.y - undoShift * 0.86f), undoShift);
						moveList.Push (temp);
					}
				}
				// Clearing holdedCar makes the next MOVE_DONE frame return to IDLE.
				holdedCar = null;
			} else {
				busy = false;
				clickable = true;
				state = IDLE;
			}

		} else if (state == HINT) {
			// HINT plays the found path one slide at a time. A positive move means toward a larger
			// index: right for horizontal cars, down for vertical ones.
			clickable = false;
			busy = true;
			if (moves.Count > 0) {
				// CarScript.move is called every frame with the target; the matrix update waits
				// until localPosition compares equal to endPos.
				hintCar.GetComponent<CarScript> ().move (hintM.endPos.x, hintM.endPos.y);
				if (hintCar.GetComponent<Transform> ().localPosition == new Vector3(hintM.endPos.x,hintM.endPos.y,0)) {
					// The old top or right column is read before setTopByPos or setRightByPos, so
					// it still describes the start cells. E.g. a vertical two-cell car with top 1
					// and move 2 gets rows 4 and 3 written and rows 1 and 2 cleared.
					if (!hintCar.GetComponent<CarScript> ().getHorizontal ()) {
						if (hintM.move > 0) {
							if (hintCar.GetComponent<CarScript> ().getValue () != 3) {
								int oldTop = hintCar.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 1;
								int col = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [0];
								newTop = newTop + hintM.move;
								for (int i = newTop; i >= newTop - 1; i--) {
									valueMatrix [col, i] = hintCar.GetComponent<CarScript> ().getValue ();
								}
								for (int i = oldTop; i < newTop - 1; i++) {
									valueMatrix [col, i] = 0;
								}
							} else {
								int oldTop = hintCar.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 2;
								int col = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [0];
								newTop = newTop + hintM.move;
								for (int i = newTop; i >= newTop - 2; i--) {
									valueMatrix [col, i] = hintCar.GetComponent<CarScript> ().getValue ();
								}
								for (int i = oldTop; i < newTop - 2; i++) {
									valueMatrix [col, i] = 0;
								}
							}
						} else {
							if (hintCar.GetComponent<CarScript> ().getValue () != 3) {
								int oldTop = hintCar.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 1;
								int col = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [0];
								oldTop = oldTop + hintM.move;
								for (int i = newTop; i > oldTop + 1; i--) {
									valueMatrix [col, i] = 0;
								}
								for (int i = oldTop; i <= oldTop + 1; i++) {
									valueMatrix [col, i] = hintCar.GetComponent<CarScript> ().getValue ();
								}
							} else {
								int oldTop = hintCar.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 2;
								int col = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [0];
								oldTop = oldTop + hintM.move;
								for (int i = newTop; i > oldTop + 2; i--) {
									valueMatrix [col, i] = 0;
								}
								for (int i = oldTop; i <= oldTop + 2; i++) {
									valueMatrix [col, i] = hintCar.GetComponent<CarScript> ().getValue ();
								}
							}
						}
						// Each replayed hint step also pushes its reverse onto moveList, so undo
						// can take it back like a drag.
						hintCar.GetComponent<CarScript> ().setTopByPos ();
						Movement temp = new Movement (hintCar,
							                new Vector2 (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y + hintM.move * 0.86f),
							                -hintM.move);
						moveList.Push (temp);
					} else {
						if (hintM.move > 0) {
							if (hintCar.GetComponent<CarScript> ().getValue () != 3) {
								int oldRight = hintCar.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 1;
								int row = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [1];
								oldRight = oldRight + hintM.move;
								for (int i = oldRight; i >= oldRight - 1; i--) {
									valueMatrix [i, row] = hintCar.GetComponent<CarScript> ().getValue ();
								}
								for (int i = newRight; i < oldRight - 1; i++) {
									valueMatrix [i, row] = 0;
								}
							} else {
								int oldRight = hintCar.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 2;
								int row = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [1];
								oldRight = oldRight + hintM.move;
								for (int i = oldRight; i >= oldRight - 2; i--) {
									valueMatrix [i, row] = hintCar.GetComponent<CarScript> ().getValue ();
								}
								for (int i = newRight; i < oldRight - 2; i++) {
									valueMatrix [i, row] = 0;
								}
							}
						} else {
							if (hintCar.GetComponent<CarScript> ().getValue () != 3) {
								int oldRight = hintCar.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 1;
								int row = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [1];
								newRight = newRight + hintM.move;
								for (int i = oldRight; i > newRight + 1; i--) {
									valueMatrix [i, row] = 0;
								}
								for (int i = newRight; i <= newRight + 1; i++) {
									valueMatrix [i, row] = hintCar.GetComponent<CarScript> ().getValue ();
								}
							} else {
								int oldRight = hintCar.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 2;
								int row = getMatrixLoc (hintCar.GetComponent<Transform> ().localPosition.x, hintCar.GetComponent<Transform> ().localPosition.y) [1];
								newRight = newRight + hintM.move;
								for (int i = oldRight; i > newRight + 2; i--) {
									valueMatrix [i, row] = 0;
								}
								for (int i = newRight; i <= newRight + 2; i++) {
									valueMatrix [i, row] = hintCar.GetComponent<CarScript> ().getValue ();
								}
							}
						}
						hintCar.GetComponent<CarScript> ().setRightByPos ();
						Movement temp = new Movement (hintCar, 
							                new Vector2 (hintCar.GetComponent<Transform> ().localPosition.x - hintM.move * 0.864f, hintCar.GetComponent<Transform> ().localPosition.y),
							                -hintM.move);
						moveList.Push (temp);
					}
					// Every hint step counts as one move.
					moveT = moveT + 1;
					move.text = moveT.ToString ();
					// The finished step is removed, and the next one, if any, becomes hintM and
					// hintCar.
					moves.RemoveFirst ();
					if (moves.Count > 0) {
						hintM = moves.First.Value;
						hintCar = hintM.movingObject;
					}
				}
				state = HINT;
				busy = true;
			} else {
				// An empty list ends the hint sequence and reopens input.
				state = IDLE;
				clickable = true;
				busy = false;
			}
		} else if (state == MOVING) {
			// MOVING replays one undo record the same way HINT replays a step. The counter was
			// already lowered in undo, and no new record is pushed.
			clickable = false;
			busy = true;
			if (moving != null) {
				moving.movingObject.GetComponent<CarScript>().move(moving.endPos.x,moving.endPos.y);
				if (moving.movingObject.GetComponent<Transform>().localPosition == new Vector3(moving.endPos.x,moving.endPos.y,0)) {
					GameObject c = moving.movingObject;
					if (!c.GetComponent<CarScript> ().getHorizontal ()) {
						if (moving.move > 0) {
							if (c.GetComponent<CarScript> ().getValue () != 3) {
								int oldTop = c.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 1;
								int col = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [0];
								newTop = newTop + moving.move;
								for (int i = newTop; i >= newTop - 1; i--) {
									valueMatrix [col, i] = c.GetComponent<CarScript> ().getValue ();
								}
								for (int i = oldTop; i < newTop - 1; i++) {
									valueMatrix [col, i] = 0;
								}
							} else {
								int oldTop = c.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 2;
								int col = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [0];
								newTop = newTop + moving.move;
								for (int i = newTop; i >= newTop - 2; i--) {
									valueMatrix [col, i] = c.GetComponent<CarScript> ().getValue ();
								}
								for (int i = oldTop; i < newTop - 2; i++) {
									valueMatrix [col, i] = 0;
								}
							}
						} else {
							if (c.GetComponent<CarScript> ().getValue () != 3) {
								int oldTop = c.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 1;
								int col = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [0];
								oldTop = oldTop + moving.move;
								for (int i = newTop; i > oldTop + 1; i--) {
									valueMatrix [col, i] = 0;
								}
								for (int i = oldTop; i <= oldTop + 1; i++) {
									valueMatrix [col, i] = c.GetComponent<CarScript> ().getValue ();
								}
							} else {
								int oldTop = c.GetComponent<CarScript> ().getTop ();
								int newTop = oldTop + 2;
								int col = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [0];
								oldTop = oldTop + moving.move;
								for (int i = newTop; i > oldTop + 2; i--) {
									valueMatrix [col, i] = 0;
								}
								for (int i = oldTop; i <= oldTop + 2; i++) {
									valueMatrix [col, i] = c.GetComponent<CarScript> ().getValue ();
								}
							}
						}
						c.GetComponent<CarScript> ().setTopByPos ();
					} else {
						if (moving.move > 0) {
							if (c.GetComponent<CarScript> ().getValue () != 3) {
								int oldRight = c.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 1;
								int row = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [1];
								oldRight = oldRight + moving.move;
								for (int i = oldRight; i >= oldRight - 1; i--) {
									valueMatrix [i, row] = c.GetComponent<CarScript> ().getValue ();
								}
								for (int i = newRight; i < oldRight - 1; i++) {
									valueMatrix [i, row] = 0;
								}
							} else {
								int oldRight = c.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 2;
								int row = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [1];
								oldRight = oldRight + moving.move;
								for (int i = oldRight; i >= oldRight - 2; i--) {
									valueMatrix [i, row] = c.GetComponent<CarScript> ().getValue ();
								}
								for (int i = newRight; i < oldRight - 2; i++) {
									valueMatrix [i, row] = 0;
								}
							}
						} else {
							if (c.GetComponent<CarScript> ().getValue () != 3) {
								int oldRight = c.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 1;
								int row = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [1];
								newRight = newRight + moving.move;
								for (int i = oldRight; i > newRight + 1; i--) {
									valueMatrix [i, row] = 0;
								}
								for (int i = newRight; i <= newRight + 1; i++) {
									valueMatrix [i, row] = c.GetComponent<CarScript> ().getValue ();
								}
							} else {
								int oldRight = c.GetComponent<CarScript> ().getRight ();
								int newRight = oldRight - 2;
								int row = getMatrixLoc (c.GetComponent<Transform> ().localPosition.x, c.GetComponent<Transform> ().localPosition.y) [1];
								newRight = newRight + moving.move;
								for (int i = oldRight; i > newRight + 2; i--) {
									valueMatrix [i, row] = 0;
								}
								for (int i = newRight; i <= newRight + 2; i++) {
									valueMatrix [i, row] = c.GetComponent<CarScript> ().getValue ();
								}
							}
						}
						c.GetComponent<CarScript> ().setRightByPos ();
					}
					// Clearing moving makes the next frame take the else branch and return to
					// IDLE.
					clickable = true;
					busy = false;
					moving = null;
				}
			} else {
				// Also reached at once when undo found an empty stack.
				state = IDLE;
				busy = false;
			}
		}
	}
	/// <summary>
	/// Lets other components read the current state code.
	/// </summary>
	public int getState () {
		return state;
	}
	//kiem tra va cham
	void checkBlock (int[,] matrix, GameObject car) {
		// Computes the drag limits of a car from the live valueMatrix once, when it is grabbed.
		// E.g. a two-cell car on columns 1–2 (centre -0.847) with column 3 empty and 4 taken scans
		// to column 3, giving blockRight = -0.847 + 0.864 + 0.864 = 0.881, the right edge of
		// column 3.
		if (car.GetComponent<CarScript> ().getHorizontal ()) {
			rightC = car.GetComponent<CarScript> ().getRight ();
			
			int cTemp, cTemp2, t;
			int row=getMatrixLoc(car.GetComponent<Transform> ().localPosition.x,car.GetComponent<Transform> ().localPosition.y)[1];
			int value = car.GetComponent<CarScript> ().getValue ();
			// cTemp is the car's leftmost column.
			if (value == 3) {
				cTemp = rightC - 2;
			} else {
				cTemp = rightC - 1;
			}
			// When the main car's row is clear to the right, its limit becomes 3.464, past
			// MAX_RIGHT, so it can be dragged off the board.
			if (checkwin(valueMatrix) && value ==1) {
				blockRight = 3.464f;
			} else if (rightC >= 5) {
				blockRight = MAX_RIGHT;
			} else {
				// Walks right while the next cell is empty; reaching column 5 means no blocker on
				// that side.
				cTemp2 = rightC;
				while (cTemp2 < 5) {
					if (valueMatrix [cTemp2 + 1, row] == 0) {
						cTemp2 = cTemp2 + 1;
					} else {
						break;
					}
				}
				if (cTemp2 == 5) {
					blockRight = MAX_RIGHT;
				} else {
					if (value != 3) {
						blockRight = car.GetComponent<Transform> ().localPosition.x + (cTemp2 - rightC) * 0.864f + 0.864f;
					} else {
						blockRight = car.GetComponent<Transform> ().localPosition.x + (cTemp2 - rightC) * 0.864f + 1.296f;
					}
				}
			}
			// Mirror scan to the left from the leftmost cell; blockLeft ends as the left edge of
			// the leftmost free column, or MAX_LEFT.
			if (cTemp <= 0) {
				blockLeft = MAX_LEFT;
			} else {
				t = cTemp;
				while (t > 0) {
					if (valueMatrix [t - 1, row] == 0) {
						t = t - 1;
					} else {
						break;
					}
				}
				if (t == 0) {
					blockLeft = MAX_LEFT;
				} else {
					if (value != 3) {
						blockLeft = car.GetComponent<Transform> ().localPosition.x - (cTemp - t) * 0.864f - 0.864f;
					} else {
						blockLeft = car.GetComponent<Transform> ().localPosition.x - (cTemp - t) * 0.864f - 1.296f;
					}
				}
			}
			// Room to each limit from the current edges; both are zero or positive.
			if (value != 3) {
				rightR = blockRight - (car.GetComponent<Transform> ().localPosition.x + 0.864f);
				leftR = -(blockLeft - (car.GetComponent<Transform> ().localPosition.x - 0.864f));
			} else {
				rightR = blockRight - (car.GetComponent<Transform> ().localPosition.x + 1.296f);
				leftR = -(blockLeft - (car.GetComponent<Transform> ().localPosition.x - 1.296f));
			}

		} else {
			// Vertical cars: cTemp is the bottom row, blockBot the lowest y the bottom edge may
			// reach, and blockTop the highest y the top edge may reach.
			topC = car.GetComponent<CarScript> ().getTop ();
			int cTemp, t, b;
			int col = getMatrixLoc (car.GetComponent<Transform> ().localPosition.x, car.GetComponent<Transform> ().localPosition.y) [0];
			int value = car.GetComponent<CarScript> ().getValue ();
			if (value == 3) {
				cTemp = topC+2;
			} else {
				cTemp = topC+1;
			}
			// Walks down from the bottom cell while the row below is empty.
			if (cTemp >= 5) {
				blockBot = MAX_BOTTOM;
			} else {
				b = cTemp;
				while (b < 5) {
					if (valueMatrix [col, b+1] == 0) {
						b = b + 1;
					} else {
						break;
					}
				}
				if (b == 5) {
					blockBot = MAX_BOTTOM;
				} else {
					if (value != 3) {
						blockBot = car.GetComponent<Transform> ().localPosition.y - (b - cTemp) * 0.86f - 0.86f;
					} else {
						blockBot = car.GetComponent<Transform> ().localPosition.y - (b - cTemp) * 0.86f - 1.29f;
					}
				}
			}
			// Walks up from the top row while the row above is empty; row 0 reached means MAX_TOP.
			if (topC <= 0) {
				blockTop = MAX_TOP;
			} else {
				t = topC;
				while (t > 0) {
					if (valueMatrix [col, t- 1] == 0) {
						t = t - 1;
					} else {
						break;
					}
				}
				if (t == 0) {
					blockTop = MAX_TOP;
				} else {
					if (value != 3) {
						blockTop = car.GetComponent<Transform> ().localPosition.y + (topC - t)*0.86f + 0.86f;
					} else {
						blockTop = car.GetComponent<Transform> ().localPosition.y + (topC - t)*0.86f + 1.29f;
					}
				}
			}
			if (value != 3) {
				topR = blockTop - (car.GetComponent<Transform> ().localPosition.y + 0.86f);
				botR = -(blockBot - (car.GetComponent<Transform> ().localPosition.y - 0.86f));
			} else {
				topR = blockTop - (car.GetComponent<Transform> ().localPosition.y + 1.29f);
				botR = -(blockBot - (car.GetComponent<Transform> ().localPosition.y - 1.29f));
			}
		}
	}
	//Kiem tra su kien khi click vao xe
	void ClickCar (GameObject car) {
		// A grab is ignored while a drag, hint or undo is still finishing. Those states leave
		// busy set to true.
		if (!busy) {
			// The limits are computed once here and stay fixed for the whole drag.
			holdedCar = car;	
			checkBlock (valueMatrix, holdedCar);
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
			// delta is measured along the car's own axis only.
			if ((car.GetComponent<CarScript> ().getHorizontal ())) {
				delta = mousePosition.x - car.GetComponent<Transform> ().position.x;
			} else {
				delta = mousePosition.y - car.GetComponent<Transform> ().position.y;
			}
			state = HOLDING;
		}
	}
	void test () {
	}
	/// <summary>
	/// Moves the held car to the pointer's y when the pointer is above it and the top field is
	/// under MAX_TOP; otherwise sets way to 3.
	/// </summary>
	void moveTop () {
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		if (mousePosition.y > holdedCar.GetComponent<Transform> ().localPosition.y && top < MAX_TOP) {
			holdedCar.GetComponent<Transform> ().localPosition = new Vector2(holdedCar.GetComponent<Transform> ().localPosition.x, mousePosition.y);
		} else {		
			way = 3;		
		}	
	}
	/// <summary>
	/// Moves the held car down to the pointer while the pointer is below it and above MAX_BOTTOM;
	/// otherwise sets way to 2.
	/// </summary>
	void moveBottom () {
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		if (mousePosition.y < holdedCar.GetComponent<Transform> ().localPosition.y && mousePosition.y > MAX_BOTTOM) {
			holdedCar.GetComponent<Transform> ().localPosition = new Vector2(holdedCar.GetComponent<Transform> ().localPosition.x, mousePosition.y);
		} else {			
			way = 2;			
		}		
	}
	/// <summary>
	/// Same for leftward pointer positions inside MAX_LEFT; otherwise sets way to 1.
	/// </summary>
	void moveLeft () {
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		if (mousePosition.x < holdedCar.GetComponent<Transform> ().localPosition.x && mousePosition.x > MAX_LEFT) {
			holdedCar.GetComponent<Transform> ().localPosition = new Vector2(mousePosition.x, holdedCar.GetComponent<Transform> ().localPosition.y);
		} else {
			way = 1;
		}
	}
	/// <summary>
	/// Same for rightward pointer positions inside MAX_RIGHT; otherwise sets way to 0.
	/// </summary>
	void moveRight () {
		Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		if (mousePosition.x > holdedCar.GetComponent<Transform> ().localPosition.x && mousePosition.x < MAX_RIGHT) {
			holdedCar.GetComponent<Transform> ().localPosition = new Vector2(mousePosition.x, holdedCar.GetComponent<Transform> ().localPosition.y);
		} else {
			way = 0;
		}
	}
	/// <summary>
	/// Ends a drag by handing over to MOVE_DONE; ignored once the level is won.
	/// </summary>
	void MoveDone () {
		if (!winT) {
			state = MOVE_DONE;
		}
	}
	void setMatrix (int x, int y, int v) {
		valueMatrix [x, y] = v;
	}
	void setCar (int x, int y, GameObject car) {
		carMatrix [x, y] = car;
	}
	/// <summary>
	/// Inverse of locations: rounds a point to the nearest cell. E.g. (0.449, -0.57) gives column
	/// (0.449 + 2.143) / 0.864 = 3 and row (1.15 + 0.57) / 0.86 = 2. Values outside 0–5 come out
	/// for points off the board.
	/// </summary>
	public int[] getMatrixLoc (float x, float y) {
		int[] loc = new int[2];

		loc [0] = (int)Mathf.Round((x + 2.143f) / 0.864f);
		loc [1] = (int)Mathf.Round((1.15f - y) / 0.86f);

		return loc;
	}
	bool StopMoving () {
		return true;
	}
	/// <summary>
	/// Logs every cell of valueMatrix with its indexes.
	/// </summary>
	void print () {
		for (int i = 0; i < 6; i++) {
			for(int j=0;j<6;j++)
		    	Debug.Log ("i"+i+"j"+j+valueMatrix[i,j]);
		}
	}
    //kiem tra da den xe dich
	bool checkwin (int[,] matrix) {
		// True when every cell to the right of the main car's right column in its row is 0; a main
		// car already in column 5 skips the loop and yields true.
		int c = mainCar.GetComponent<CarScript> ().getRight ();
		int row = getMatrixLoc (mainCar.GetComponent<Transform> ().localPosition.x, mainCar.GetComponent<Transform> ().localPosition.y) [1];
		for (; c < 5; c++) {
			if (matrix [c + 1, row] != 0) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Same test for a search state: the main car's right column is its live value plus all of its
	/// moves in the state's path, checked against the state's own matrix.
	/// </summary>
	bool checkWin (State a) {
		int c = mainCar.GetComponent<CarScript> ().getRight ();
		int row = getMatrixLoc (mainCar.GetComponent<Transform> ().localPosition.x, mainCar.GetComponent<Transform> ().localPosition.y) [1];
		int newC = c;
		foreach (Movement point in a.movements) {
			if (point.movingObject == mainCar) {
				newC = newC + point.move;
			}
		}
		c = newC;
		for (; c < 5; c++) {
			if (a.stateMatrix [c + 1, row] != 0) {
				return false;
			}
		}
		return true;
	}
   //cau truc hint so sanh ma tran
	bool soSanh (int[,] a, int[,] b) {
		// True only when all 36 cells match; the first difference returns false.
		for (int i = 0; i < 6; i++) {
			
				for (int j = 0; j < 6; j++) {
					if (a [i, j] != b [i, j]) {
						return false;
					}
				}
			
		}
		return true;
	}
	/// <summary>
	/// Linear scan of every stored matrix, each compared cell by cell.
	/// </summary>
	bool isVisited (LinkedList<int[,]> a, int[,] b) {
		foreach (int[,] data in a) {
			if (soSanh(data, b)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Compares matrices only, so two queued states with different paths but the same board count
	/// as one.
	/// </summary>
	bool isContain (List<State> states, State input) {
		foreach (State a in states) {
			if (soSanh(a.stateMatrix, input.stateMatrix)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Logs the board row by row from the top, columns left to right.
	/// </summary>
	public void printMatrix (int[,] a) {
		Debug.Log ("-----------------------------------");
		for (int i = 0; i < 6; i++) {
			Debug.Log (string.Concat(a [0, i] , " ", a [1, i] , " ", a [2, i] , " ", a [3, i] ," ", a [4, i] , " ", a [5, i] , " "));
		}
		Debug.Log ("-----------------------------------");
	}
	/// <summary>
	/// Logs the value of the car in each cell, row by row.
	/// </summary>
	public void printCar (GameObject[,] a) {
		Debug.Log ("-----------------------------------");
		for (int i = 0; i < 6; i++) {
			Debug.Log (string.Concat(a [0, i].GetComponent<CarScript>().getValue()	, " ", a [1, i].GetComponent<CarScript>().getValue()	, " ", a [2, i].GetComponent<CarScript>().getValue() , " ", a [3, i].GetComponent<CarScript>().getValue()	, " ", a [4, i].GetComponent<CarScript>().getValue()	, " ", a [5, i].GetComponent<CarScript>().getValue(), " ")	 );
		}
		Debug.Log ("-----------------------------------");
	}
	/// <summary>
	/// Logs whether the live board is already a win, using an empty path.
	/// </summary>
	public void test2 () {
		if (checkWin(new State(new LinkedList<Movement>(),valueMatrix)))
		{
			Debug.Log("true");
		}else {
			Debug.Log("false");
		}
	}
	/// <summary>
	/// Shows the hint panel and starts the search 0.5 s later; FindWay runs on the main thread, so
	/// the panel is on screen before it starts.
	/// </summary>
	public void hint () {
		hintPanel.SetActive (true);
		Invoke ("findHint", 0.5f);
	}
	void findHint () {
		// A hint needs a spare hint and an IDLE board; the panel is hidden afterwards in every
		// case.
		if (hintC > 0) {
			if (Home.soundT == 1) {
				sound.Play ();
			}
			if (state == IDLE) {
				moves = FindWay ();
				if (moves != null) {
					// Drops the start entry. If the board is already solved, nothing remains, so
					// no hint is spent and state stays IDLE.
					moves.RemoveFirst ();
					if (moves.First != null) {
						hintM = moves.First.Value;
						hintCar = hintM.movingObject;
						state = HINT;
						// The spent hint is saved to PlayerPrefs at once.
						hintC--;
						PlayerPrefs.SetInt ("hintC", hintC);
						hintc.text = hintC.ToString ();
					}
				}
			}
		}
		hintPanel.SetActive (false);
	}
	//thuật toán tìm cách chơi. tra ve danh sach
	LinkedList<Movement> FindWay () {
		// Breadth-first search over board matrices. Each state carries its matrix and the list of
		// slides that led to it; a slide of one car over any distance is one step, so the first
		// winning state dequeued has the fewest slides.
		moves = new LinkedList<Movement> ();
		LinkedList<int[,]> visited=new LinkedList<int[,]>();
		List<State> queue = new List<State> (); //ds chua trang thai
		// Start entry with no car and zero move; findHint removes it before replaying.
		Movement movingState= new Movement(null,new Vector2(0,0),0);
		LinkedList<Movement> d=new LinkedList<Movement>();
		d.AddFirst (movingState);
		// The start state wraps the live valueMatrix; each neighbour works on a Clone of its
		// parent's matrix, so the live board is not written by the search.
		State start = new State (d, valueMatrix); //trang thai ban dau
		queue.Add (start);
		int maxQueued = queue.Count;
		while (queue.Count > 0) {
			if (queue.Count > maxQueued) {
				maxQueued = queue.Count;
			}
			// queue[0] with RemoveAt(0) makes the list first-in first-out, and each dequeued state
			// is tested for a win before it is expanded.
			State temp = queue [0];
			queue.RemoveAt (0);
			
			//Kiem tra the win
			if (checkWin(temp)) {
				return temp.movements;
			}

			List<State> neighbors = new List<State> ();
			// For every car, its position in this state is its live right column or top row plus
			// all of its moves along the path; its row or column comes from the live transform
			// because cars only slide along their axis.
			for (int i = 0; i < carCount; i++) {
				GameObject car = cars [i];
				int value = car.GetComponent<CarScript> ().getValue ();
				if (car.GetComponent<CarScript> ().getHorizontal ()) {
					int oldRight = 0;
					int newRight = 0;
					oldRight = car.GetComponent<CarScript> ().getRight ();
					LinkedList<Movement> a = new LinkedList<Movement>();
					int n = oldRight;
					foreach (Movement move in temp.movements) {
						a.AddLast (move);
						if (move.movingObject == cars[i]) {
							n = n + move.move;
						}
					}
					oldRight = n;
					int row = getMatrixLoc (car.GetComponent<Transform> ().localPosition.x, car.GetComponent<Transform> ().localPosition.y) [1];
					if (value != 3) {
						newRight = oldRight - 1;
						int step = 1;
						// Rightward slides: one neighbour per distance while the next cell is
						// empty. The break stops before the while would read past column 5. E.g.
						// right column 2 with columns 3 and 4 empty and 5 taken gives slides of 1
						// and 2.
						if (oldRight < 5) {
							while (temp.stateMatrix [oldRight + step, row] == 0) {
								int t = oldRight + step;
								int[,] newMatrix = temp.stateMatrix.Clone () as int[,];

								// Clears from the old left cell up to t-2, then writes the two
								// cells ending at t.
								for (int i1 = newRight; i1 < t - 1; i1++) {
									newMatrix [i1, row] = 0;
								}

								for (int i1 = t; i1 >= t - 1; i1--) {
									newMatrix [i1, row] = value;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								// Target is the centre of cells t-1 and t, with a positive step.
								aa.AddLast (new Movement (car,new Vector2(locations [t,row].x-0.432f,locations [t,row].y), step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (oldRight + step > 5)
									break;
							}
						}
						step = 1;
						// Leftward slides: here newRight holds the car's left cell, and each
						// neighbour stores a negative step.
						if (newRight > 0) {
							while (temp.stateMatrix [newRight - step, row] == 0) {
								int t = newRight - step;
								int[,] newMatrix = temp.stateMatrix.Clone () as int[,];

								for (int i1 = t; i1 <= t + 1; i1++) {
									newMatrix [i1, row] = value;
								}

								for (int i1 = oldRight; i1 > t + 1; i1--) {
									newMatrix [i1, row] = 0;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2(locations[t,row].x+0.432f,locations[oldRight, row].y), -step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (newRight - step < 0)
									break;
							}
						}
					} else {
						// Three-cell horizontal cars use the same steps with offsets of 2 and a
						// centre 0.864 from the end cell.
						newRight = oldRight - 2;
						int step = 1;
						if (oldRight < 5) {
							while (temp.stateMatrix [oldRight + step, row] == 0) {
								int t = oldRight + step;
								int[,] newMatrix = temp.stateMatrix.Clone () as int[,];

								for (int i1 = newRight; i1 < t - 2; i1++) {
									newMatrix [i1, row] = 0;
								}

								for (int i1 = t; i1 >= t - 2; i1--) {
									newMatrix [i1, row] = value;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2(locations[t,row].x-0.864f,locations[t,row].y), step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (oldRight + step > 5)
									break;
							}
						}
						step = 1;
						if (newRight > 0) {
							while (temp.stateMatrix [newRight - step, row] == 0) {
								int t = newRight - step;
								int[,] newMatrix = temp.stateMatrix.Clone () as int[,];

								for (int i1 = t; i1 <= t + 2; i1++) {
									newMatrix [i1, row] = value;
								}

								for (int i1 = oldRight; i1 > t + 2; i1--) {
									newMatrix [i1, row] = 0;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2(locations[t,row].x+0.864f,locations[oldRight, row].y), -step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (newRight - step < 0)
									break;
							}
						}
					}

				} else {
					int oldTop = 0;
					int newTop = 0;
					oldTop = car.GetComponent<CarScript> ().getTop ();
					LinkedList<Movement> a = new LinkedList<Movement>();
					int m = oldTop;
					foreach (Movement move in temp.movements) {
						a.AddLast (move);
						if (move.movingObject == cars[i]) {
							m = m + move.move;
						}
					}
					oldTop = m;
					int column = getMatrixLoc (car.GetComponent<Transform> ().localPosition.x, car.GetComponent<Transform> ().localPosition.y) [0];
					if (value != 3) {
						// For vertical two-cell cars newTop holds the bottom row; downward slides
						// have positive steps and upward ones negative, matching HINT's sign rule.
						newTop = oldTop + 1;
						int step = 1;
						int[,] newMatrix;
						if (newTop < 5) {
							while (temp.stateMatrix [column, newTop + step] == 0) {
								int t = newTop + step;
								newMatrix = temp.stateMatrix.Clone () as int[,];
								for (int i1 = oldTop; i1 < t - 1; i1++) {
									newMatrix [column, i1] = 0;
								}
								for (int i1 = t; i1 >= t - 1; i1--) {
									newMatrix [column, i1] = value;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								// Target centre is half a row above row t, between its two cells
								// t-1 and t.
								aa.AddLast (new Movement (car, new Vector2 (locations [column, t].x, locations [column, t].y +0.43f), step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;

								if (newTop + step > 5)
									break;
							}

						}
						step = 1;
						if (oldTop > 0) {
							while (temp.stateMatrix [column, oldTop - step] == 0) {
								int t = oldTop - step;
								newMatrix = temp.stateMatrix.Clone () as int[,];
								for (int i1 = t; i1 <= t + 1; i1++) {
									newMatrix [column, i1] = value;
								}

								for (int i1 = newTop; i1 > t + 1; i1--) {
									newMatrix [column, i1] = 0;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2(locations[column,t].x,locations[column,t].y-0.43f), -step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (oldTop - step < 0)
									break;
							}
						}
					} else {
						// Three-cell vertical cars: bottom row is oldTop+2 and the centre sits one
						// row from the end cell.
						newTop = oldTop + 2;
						int step = 1;
						int[,] newMatrix;
						if (newTop < 5) {
							while (temp.stateMatrix [column, newTop + step] == 0) {
								int t = newTop + step;
								newMatrix = temp.stateMatrix.Clone () as int[,];
								for (int i1 = oldTop; i1 < t - 2; i1++) {
									newMatrix [column, i1] = 0;
								}
								for (int i1 = t; i1 >= t - 2; i1--) {
									newMatrix [column, i1] = value;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2 (locations [column, t].x, locations [column, t].y + 0.86f), step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;

								if (newTop + step > 5)
									break;
							}

						}
						step = 1;
						if (oldTop > 0) {
							while (temp.stateMatrix [column, oldTop - step] == 0) {
								int t = oldTop - step;
								newMatrix = temp.stateMatrix.Clone () as int[,];
								for (int i1 = t; i1 <= t + 2; i1++) {
									newMatrix [column, i1] = value;
								}

								for (int i1 = newTop; i1 > t + 2; i1--) {
									newMatrix [column, i1] = 0;
								}
								LinkedList<Movement> aa = new LinkedList<Movement> (a);
								aa.AddLast (new Movement (car, new Vector2(locations[column,t].x,locations[column,t].y-0.86f), -step));
								State b = new State (aa, newMatrix);
								neighbors.Add (b);
								step = step + 1;
								if (oldTop - step < 0)
									break;
							}
						}
					}
				}
			}
			// A neighbour is queued only if its matrix is neither waiting in the queue nor already
			// visited; each queued matrix is added to visited.
			foreach (State st in neighbors) {
				if (!isContain(queue,st) && !isVisited(visited,st.stateMatrix)) {
					queue.Add (st);
					visited.AddLast (st.stateMatrix);
				}
			}
		}
		// Reached when every reachable board is explored without a win; findHint then spends no
		// hint.
		return null;
	}
	//chơi lại level
	public void retry () {
		// Click sound plays only when Home.soundT is 1; the reload happens only from IDLE, 0.1 s
		// later in retry2.
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (state == IDLE) {
			StartCoroutine (retry2 ());
		}
	}
	/// <summary>
	/// Same reload, allowed only from the win screen (state WIN).
	/// </summary>
	public void retryWin () {
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (state == WIN) {
			StartCoroutine (retry2 ());
		}
	}
	/// <summary>
	/// Reloading GamePlay runs Start again, which reads the unchanged menu.levelT.
	/// </summary>
	IEnumerator retry2 () {
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel ("GamePlay");
	}
	//chơi tiếp
	public void next () {
		// Advances to the next level only from IDLE.
		if (Home.soundT == 1) {
			Debug.Log ("this");
			sound.Play ();
		}
		if (state == IDLE) {
			// The static menu.levelT is raised before the reload, so the next Start reads it.
			menu.levelT++;
			StartCoroutine (next2 ());
		}
	}
	/// <summary>
	/// Same advance from the win screen.
	/// </summary>
	public void nextWin () {
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (state == WIN) {
			menu.levelT++;
			StartCoroutine (next2 ());
		}
	}
	IEnumerator next2 () {
		yield return new WaitForSeconds (0.1f);
		// Going past the mode's last level (the index to load reaching maxCountItem) in a
		// non-random mode returns to Home. Random mode picks a level from 0 to 2039, since
		// Random.Range with ints excludes the upper bound.
		if (PlayerPrefs.GetInt ("maxCountItem", 0) == menu.levelT && Home.type !=4) {
			Application.LoadLevel ("Home");
		} else {
			if (Home.type == 4) {
				menu.levelT = Random.Range (0, 2040);
			}
			Application.LoadLevel ("GamePlay");
		}
	}
	//choi level truoc
	public void previous () {
		// Goes back one level only from IDLE and when the static level index is above 0.
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (state == IDLE && menu.levelT > 0) {
			menu.levelT = levelT - 1;
			StartCoroutine (previous2 ());
		}
	}
	/// <summary>
	/// Reloads GamePlay with the lowered index.
	/// </summary>
	IEnumerator previous2 () {
		yield return new WaitForSeconds (0.1f);
		Application.LoadLevel ("GamePlay");
	}
	//hien cac nuoc concoi
	public void undo () {
		// Only from IDLE: the counter drops by one (never below 0), the latest record is popped
		// and MOVING replays it. With an empty stack moving stays null and the next frame returns
		// to IDLE.
		if (state == IDLE) {
			if (moveT > 0) {
				moveT = moveT - 1;
				move.text = moveT.ToString ();
			}
			if (Home.soundT == 1) {
				sound.Play ();
			}
			if (moveList.Count > 0) {
				moving = moveList.Pop ();

			} 
			state = MOVING;
		}
	}
	// chuyen ve man hinh chon level
	public void backToMenu () {
		// Random mode returns to Home in any state; other modes load the "Level_Easy" scene, and
		// only from IDLE.
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (Home.type == 4) {
			Application.LoadLevel ("Home");
		} else {
			if (state == IDLE) {
				Application.LoadLevel ("Level_Easy");
			}
		}
	}
	/// <summary>
	/// Same level-selection return, allowed only from WIN.
	/// </summary>
	public void backToMenu2 () {
		if (Home.soundT == 1) {
			sound.Play ();
		}
		if (state == WIN) {
			Application.LoadLevel ("Level_Easy");
		}
	}
	//ket thuc gamePlay va hien thi panel
	public void done () {
		// Finishes the level. The final exit move is added to the count before scoring, and winT
		// stops further drags.
		if (Home.soundT == 1) {
			GameObject.Find ("sound2").GetComponent<AudioSource> ().Play ();
		}
		GameObject.Find ("Buttons").SetActive (false);
		moveT = moveT + 1;
		move.text = moveT.ToString ();
		winT = true;
		int ranking = 1;
		sp_move.text = moveT.ToString ();
		sp_pfm.text = perfectMove.ToString ();
		// E.g. with perfectMove 10: 12 or more moves leave rank 1, 11 gives 2 and 10 gives 3. Each
		// earned rank switches off the second child of one more panel child (2, then 3, then 4).
		if (moveT > perfectMove + 1) {
			successPanel.transform.GetChild (2).transform.GetChild (1).gameObject.SetActive (false);
		} else if (moveT == perfectMove + 1) {
			ranking = ranking + 1;
			successPanel.transform.GetChild (2).transform.GetChild (1).gameObject.SetActive (false);
			successPanel.transform.GetChild (3).transform.GetChild (1).gameObject.SetActive (false);
		} else if (moveT == perfectMove) {
			ranking = ranking + 2;
			successPanel.transform.GetChild (2).transform.GetChild (1).gameObject.SetActive (false);
			successPanel.transform.GetChild (3).transform.GetChild (1).gameObject.SetActive (false);
			successPanel.transform.GetChild (4).transform.GetChild (1).gameObject.SetActive (false);
		}
		// Moves and rank are saved together, and only when the count beats the stored record (or
		// is under 100 when no record exists).
		if (moveT < recordT) {
			string typeKey = typeT + levelT.ToString ();
			string sKey = typeKey + "s";

			PlayerPrefs.SetInt (typeKey, moveT);
			PlayerPrefs.SetInt (sKey, ranking);
		}
		// state becomes WIN at once, which enables the *Win handlers and blocks the IDLE-only
		// ones.
		StartCoroutine (win ());
		state = WIN;
	}
	/// <summary>
	/// Shows the success panel 0.5 s after the finish, then calls StaticInterop.showAds.
	/// </summary>
	IEnumerator win () {
		yield return new WaitForSeconds (0.5f);
		successPanel.SetActive (true);
		StaticInterop.showAds();
	}
	//hien quang cao
	public void showUnityAds(string message){
		// Shows an ad when Ads is initialised; otherwise, on supported platforms, initialises it
		// with test mode off and then shows.
		if (Advertisement.isInitialized) {
			Advertisement.Show();
		}else if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
			Advertisement.Show ();
		}
	}
	//hien video reward
	public void ShowRewardedAd()
	{
		// Restarts the hint counter's animation, then allows one rewarded video at a time; if the
		// "rewardedVideo" placement is not ready, a toast is shown instead.
		hintc.GetComponent<Animator> ().Play ("TextHint",0,0);
		if (!videoShowed) {
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions {
					resultCallback = HandleShowResult
				};
				Advertisement.Show ("rewardedVideo", options);
				videoShowed = true;
			} else {				
				StaticInterop.showToast ("Cannot load Video. Try later!");
			}
		} else {
			StaticInterop.showToast ("Cannot load Video. Try later!");
		}
	}
	/// <summary>
	/// Only a finished video grants a hint, saved to PlayerPrefs at once; skipped or failed videos
	/// show a toast.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		videoShowed = false;
		switch (result)
		{
		case ShowResult.Finished:
			hintC = hintC + 1;
			PlayerPrefs.SetInt ("hintC", hintC);
			hintc.text = hintC.ToString ();
			hintc.GetComponent<Animator> ().Play ("TextHint",0,0);
			break;
		case ShowResult.Skipped:
			StaticInterop.showToast ("You must watch full video to get hint.");
			break;
		case ShowResult.Failed:
			StaticInterop.showToast ("You must watch full video to get hint");
			break;
		}
	}
}
