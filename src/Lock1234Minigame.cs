/*
 * Runs a sliding puzzle in which four numbered cubes move between nine grid points, either by
 * dragging or by riding a rotating handle. TouchCube and TouchCircle take input. Update then does
 * one of three things: it drags the held cube through Move, snaps the cube to a point chosen by
 * IsNearPos, or turns the handle and carries any cube parented to it between points 5 and 7. Each
 * cube's pos field is the index of the grid point it occupies. The puzzle is solved when cubes 1
 * to 4 rest on points 3, 1, 0 and 2.
 */
using UnityEngine;

public class Lock1234Minigame : MonoBehaviour {
	public GameObject[] deleteObjects;
	public GameObject[] enableObjects;
	public GameObject[] enableColider;
	
	/// <summary>
	/// Pairs a cube's transform with the index, 0 to 8, of the grid point it currently occupies.
	/// </summary>
	public struct Cube {
		public Transform tr;
		public int pos;
	}
	
	private Cube[] cubes;
	private Transform allCubes;
	private Transform circle;
	private Transform[] points;
	/// <summary>
	/// World-space offset between the cursor and the held cube at grab time, kept so the cube does
	/// not jump onto the cursor.
	/// </summary>
	private float deltaX, deltaY;
	/// <summary>
	/// 1-based cube number matching the child names "1" to "4"; subtract one to index cubes.
	/// </summary>
	private int touchCubeNumber = -1;
	private float startTime;
	private bool touchCube;
	private bool moveCircle;
	/// <summary>
	/// True while the cube glides to points[pos]; drag handling in Update is skipped until it
	/// arrives.
	/// </summary>
	private bool moveToAnotherPos;
	/// <summary>
	/// True means the handle sits at 0 degrees and the next turn goes to 90; false means the
	/// reverse.
	/// </summary>
	private bool circleUp = true;
	private MinigameSoundManager soundManager;
	
	/// <summary>
	/// Static, so all instances share it; it is set during a snap so TouchCube ignores input until
	/// the cube lands.
	/// </summary>
	public static bool automove = false;
	
	void Start () {
		soundManager = transform.GetComponent<MinigameSoundManager>();
		
		cubes = new Cube[4];
		allCubes = transform.FindChild("cubes");
		for (int i = 0; i < 4; i++) {
			// Cube i starts on grid point i, so points 0 to 3 are occupied at first.
			cubes[i].tr = allCubes.FindChild((i+1).ToString());
			cubes[i].pos = i;
		}
		circle = transform.FindChild("handle");
		points = new Transform[9];
		Transform pointsTransform = transform.FindChild("points");
		for (int i = 0; i < 9; i++) {
			points[i] = pointsTransform.FindChild("point"+i.ToString());
		}
	}
		
	void Update () {
		if (!moveToAnotherPos) {
			if (touchCube) {
				Cube c = cubes[touchCubeNumber-1];
				Vector3 vec = Vector3.zero;
				// Each case passes the neighbouring points left, right, up and down of the current
				// point. A neighbour equal to the point itself means there is no way out in that
				// direction; for example, point 1 has nothing above or below it.
				switch (c.pos) {
				case 0: Move(0,1,0,4); break;
				case 1: Move(0,2,1,1); break;
				case 2: Move(1,3,2,5); break;
				case 3: Move(2,3,3,3); break;
				case 4: Move(4,4,0,6); break;
				case 5: Move(5,5,2,5); break;
				case 6: Move(6,7,4,8); break;
				case 7: Move(6,7,7,7); break;
				case 8: Move(8,8,6,8); break;
				}
				// Once the cube is dragged near another point, it claims that point and the snap
				// branch finishes the move.
				int pos = IsNearPos();
				if (pos != -1) {
					cubes[touchCubeNumber-1].pos = pos;
					moveToAnotherPos = true;
				}
			} else if (moveCircle) {
				// The Lerp factor 2 * elapsed reaches 1 after 0.5 s, so the handle turns 90
				// degrees in half a second; 0.25 s in gives 45 degrees.
				circle.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp((circleUp) ? 0 : 90, (circleUp) ? 90 : 0, 2*(Time.time-startTime)));
				if (Time.time-startTime > 0.5f) {
					moveCircle = false;
					circleUp = !circleUp;
					// Any child besides handle_base is a cube attached by TouchCircle. It is
					// returned to the cube container, and its point toggles between 5 and 7.
					if (circle.GetChildCount() > 1) {
						foreach (Transform ch in circle) {
							if (ch.name != "handle_base") {
								ch.parent = allCubes;
								int cubeNumber = int.Parse(ch.name)-1;
								cubes[cubeNumber].pos = (cubes[cubeNumber].pos == 5) ? 7 : 5;
							}
						}
					}
				}
			}
		} else {
			Cube c = cubes[touchCubeNumber-1];
			// Glides toward the claimed point at 250 units per second in local space.
			c.tr.localPosition = Vector3.MoveTowards(c.tr.localPosition, points[c.pos].localPosition, 250*Time.deltaTime);
			automove = true;
			if (c.tr.localPosition == points[c.pos].localPosition) {
				automove = false;
				moveToAnotherPos = false;
				
				// If the cube is still held, the grab offset is recomputed from the new spot so
				// that further dragging continues without a jump.
				if (touchCube) {
					deltaX = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-cubes[touchCubeNumber-1].tr.position.x;
					deltaY = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-cubes[touchCubeNumber-1].tr.position.y;
				}
				
				// Only points 0 to 3 appear in the winning layout, so the check is skipped
				// elsewhere.
				if (c.pos < 4) CheckForWin();
			}
		}
	}
	
	/// <summary>
	/// Near its point's y (within 5 units), the held cube follows the cursor on x with y pinned;
	/// near its x, it follows on y with x pinned. The clamp then limits travel to neighbours that
	/// CubeInPos reports free. A blocked or missing neighbour clamps that side to the current
	/// point, so the cube cannot leave that way.
	/// </summary>
	void Move(int left, int right, int up, int down) {
		Transform tr = cubes[touchCubeNumber-1].tr;
		int poss = cubes[touchCubeNumber-1].pos;
		Vector3 vec = Vector3.zero;
		if (tr.localPosition.y > points[poss].localPosition.y - 5f && tr.localPosition.y < points[poss].localPosition.y + 5f) {
			vec = tr.position;
			vec.x = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-deltaX;
			tr.position = vec;
			vec = tr.localPosition;
			vec.y = points[poss].localPosition.y;
			tr.localPosition = vec;
		}
		if (tr.localPosition.x > points[poss].localPosition.x - 5f && tr.localPosition.x < points[poss].localPosition.x + 5f) {
			vec = tr.position;
			vec.y = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-deltaY;
			tr.position = vec;
			vec = tr.localPosition;
			vec.x = points[poss].localPosition.x;
			tr.localPosition = vec;
		}
		
		vec = tr.localPosition;
		vec.x = Mathf.Clamp(vec.x, (left != poss && CubeInPos(left) == -1) ? points[left].localPosition.x : points[poss].localPosition.x, (right != poss && CubeInPos(right) == -1) ? points[right].localPosition.x : points[poss].localPosition.x);
		vec.y = Mathf.Clamp(vec.y, (down != poss && CubeInPos(down) == -1) ? points[down].localPosition.y : points[poss].localPosition.y, (up != poss && CubeInPos(up) == -1) ? points[up].localPosition.y : points[poss].localPosition.y);
		tr.localPosition = vec;
	}
	
	/// <summary>
	/// Starts a half-second handle turn. A cube on point 5 (handle up) or point 7 (handle down) is
	/// parented to the handle so it rotates along. The call is ignored while a turn is already
	/// running.
	/// </summary>
	public void TouchCircle() {
		if (!moveCircle) {
			moveCircle = true;
			startTime = Time.time;
			int cubeNumb = CubeInPos(5);
			if (circleUp && cubeNumb > 0) {
				cubes[cubeNumb-1].tr.parent = circle;
			} else {
				cubeNumb = CubeInPos(7);
				if (!circleUp && cubeNumb > 0) {
					cubes[cubeNumb-1].tr.parent = circle;
				}
			}
		}
	}
	
	/// <summary>
	/// Begins or ends a drag of cube numb; releasing starts a snap back to the cube's current
	/// point. Ignored during a snap or a handle turn.
	/// </summary>
	public void TouchCube(bool touch, int numb) {
		if (automove) return;
		if (!moveCircle) {
			touchCube = touch;
			touchCubeNumber = numb;
			if (touch) {
				deltaX = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).x-cubes[touchCubeNumber-1].tr.position.x;
				deltaY = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition).y-cubes[touchCubeNumber-1].tr.position.y;
			} else moveToAnotherPos = true;
		}
	}
	
	/// <summary>
	/// Returns the 1-based number of the cube on point numb, or -1 if there is none. For point 5
	/// while the handle is down, or point 7 while it is up, only cube 1 is compared and the result
	/// is otherwise 0, so Move never treats that point as free.
	/// </summary>
	int CubeInPos(int numb) {
		for (int i = 0; i < 4; i++) {
			if (cubes[i].pos == numb) return i+1;
			else if ((numb == 5 && !circleUp) || (numb == 7 && circleUp)) return 0;
		}
		return -1;
	}
	
	/// <summary>
	/// Returns the first point, other than the current one, whose world position lies within
	/// sqrt(2000), about 44.7 units, of the cube; returns -1 if none does.
	/// </summary>
	int IsNearPos() {
		Cube c = cubes[touchCubeNumber-1];
		for(int i = 0; i < 9; i++) {
			if (i != c.pos && Vector3.SqrMagnitude(c.tr.position - points[i].position) < 2000f) {
				return i;
			}
		}
		return -1;
	}
	
	void CheckForWin () {
		if (cubes[0].pos == 3 && cubes[1].pos == 1 && cubes[2].pos == 0 && cubes[3].pos == 2) {
			Win();
		}
	}
	
	/// <summary>
	/// Activates enableObjects, enables the colliders of enableColider, destroys deleteObjects, and
	/// finally destroys the puzzle itself.
	/// </summary>
	void Win() {
		for (int i = 0; i < enableObjects.Length; i++) enableObjects[i].SetActive(true);
		for (int i = 0; i < enableColider.Length; i++) enableColider[i].collider.enabled = true;
		for (int i = 0; i < deleteObjects.Length; i++) Destroy(deleteObjects[i]);
		Destroy(gameObject);
	}
}
