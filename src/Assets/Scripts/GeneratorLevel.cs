/*
 * Builds two side-by-side paths of pooled cube tiles that advance in 0.79 steps along x or z, and
 * recycles cubes through a buffer list instead of destroying them. Start lays 30 steps per path,
 * and AddLevelElement appends more through the same generator. ElementExhaust pops the oldest cube
 * of each path into the temp lists after starting its destroy animation, and DestroyCube parks a
 * cube and returns it to the buffer that InstanceCube drains first. Update fades the top colours
 * while isChangingColor is set, and RegenerateLevel resets the score, colours, paths, player and
 * camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorLevel : MonoBehaviour {

    public GameObject cube_instance;
	public List<Color> listRandomColors = new List<Color>();
 	public Color default_color;
	/// <summary>
	/// Pool of parked cubes at (-8,0,4.8); InstanceCube takes from the front, DestroyCube appends.
	/// </summary>
	public List<CubeInfo> listBufferElements = new List<CubeInfo>();
	/// <summary>
	/// Cubes of each path in creation order, so index 0 is the oldest, the one ElementExhaust
	/// removes and ChangeColorLevel tests.
	/// </summary>
	public List<CubeInfo> listLevelElementsInWork = new List<CubeInfo>();
	public List<CubeInfo> listLevelElementsInWork2 = new List<CubeInfo>();

	// start element
	public CubeInfo start_element;

	// list elements to remove
	[HideInInspector] public List<CubeInfo> listTmpElements = new List<CubeInfo>();
	[HideInInspector] public List<CubeInfo> listTmpElements2 = new List<CubeInfo>();

	/// <summary>
	/// Both paths start from the same cell, and RegenerateLevel restores this value.
	/// </summary>
	Vector3 lastPosGenerate = new Vector3(1.6f,0,1.6f);
	Vector3 lastPosGenerate2 = new Vector3(1.6f,0,1.6f);
	// background
	public Transform effect_background_1;
	public Transform effect_background_2;
	public Transform bacground;

	static GeneratorLevel instance;
	public static GeneratorLevel GetInstance(){
		return instance;
	}

	void Awake(){
		instance = this;
	}

	void Start () {
		GenerateLevelElements(30);
	}

	private Color nextColor = Color.white;
	private bool isChangingColor;

	void Update(){
		if(isChangingColor){
			ChangeColorLevel();
		}
	}

	public void AddLevelElement(int _cnt){
		GenerateLevelElements(_cnt);
	}

	public void SetRandColorLevel(){
		// Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can be
		// picked; the list must not be empty.
		nextColor = listRandomColors[ UnityEngine.Random.Range(0,listRandomColors.Count) ];
		isChangingColor = true;
	}

	public void ChangeColorLevel(){
		for(int i=0;i<listLevelElementsInWork.Count;i++){
			// Lerp by Time.deltaTime closes only a fraction of the gap per frame, about 1/60 at 60
			// fps, so the colour approaches nextColor gradually.
			listLevelElementsInWork[i].spr_top.color = Color.Lerp(listLevelElementsInWork[i].spr_top.color,nextColor,Time.deltaTime);
		}
		for(int i=0;i<listLevelElementsInWork2.Count;i++){
			listLevelElementsInWork2[i].spr_top.color = Color.Lerp(listLevelElementsInWork2[i].spr_top.color,nextColor,Time.deltaTime);
		}
		// Only the first cube of path 1 decides when fading stops, so that list must hold at least
		// one cube.
		if(listLevelElementsInWork[0].spr_top.color == nextColor){
			isChangingColor = false;
		}		
	}

	private void ChangeColorByDefault(){
		for(int i=0;i<listBufferElements.Count;i++){
			listBufferElements[i].spr_top.color = default_color;
		}
		for(int i=0;i<listLevelElementsInWork.Count;i++){
			if(listLevelElementsInWork[i].spr_top != null){
				listLevelElementsInWork[i].spr_top.color = default_color;
			}
		}
		for(int i=0;i<listLevelElementsInWork2.Count;i++){
			listLevelElementsInWork2[i].spr_top.color = default_color;
		}
	}

	/// <summary>
	/// Colours are reset before cubes are pooled, so reused cubes come back with default_color.
	/// </summary>
	public void RegenerateLevel(){
		isChangingColor = false;
		Core.GetInstance().touch_scores = 0;
		ChangeColorByDefault();
		for(int i=0;i<listLevelElementsInWork.Count;i++){
			// The start element is kept out of the pool because it is reused at the origin below.
			if(!listLevelElementsInWork[i].isStartElement){
				DestroyCube( listLevelElementsInWork[i] );	
			}
		}
		for(int i=0;i<listLevelElementsInWork2.Count;i++){
			if(!listLevelElementsInWork2[i].isStartElement){
				DestroyCube( listLevelElementsInWork2[i] );	
			}
		}
		// DestroyCube leaves the work lists untouched, so they are cleared here after both loops.
		listLevelElementsInWork.Clear();
		listLevelElementsInWork2.Clear();
		start_element.transform.position = Vector3.zero;
		start_element.isDestroiyAnim = false;
		start_element.yPosAnim = 0;
		start_element.gameObject.SetActive(true);
		listLevelElementsInWork.Add(start_element);

		lastPosGenerate = new Vector3(1.6f,0,1.6f);
		lastPosGenerate2 = new Vector3(1.6f,0,1.6f);
		GenerateLevelElements(30);
		UserMotor.GetInstance().transform.position = new Vector3(0.5f,0.86f,0.5f);
		Camera.main.GetComponent<MoveCamera>().ReposCamera();
	}

	// test granis
	void TestGrans(CubeInfo _cube){
		// Each new cube is compared with every cube in both paths; positions are scaled by 10 and
		// floored, so sums of 0.79 compare as cells.
		List<CubeInfo> lst = listLevelElementsInWork;
		for(int i=0;i<2;i++){
			if(i==1) lst = listLevelElementsInWork2;
			foreach(CubeInfo ci in lst){
				// These tests depend only on _cube and hide the edge facing the start cell, since
				// 1.6 + 0.79 = 2.39.
				if(_cube.pos.x == 1.6f  && _cube.pos.z == 2.39f){
					_cube.gran_1.SetActive(false);
				}else
				if(_cube.pos.x == 2.39f  && _cube.pos.z == 1.6f){
					_cube.gran_3.SetActive(false);
				}

				// A neighbour one step back in x hides the shared edges, gran_3 here and gran_4
				// there; the next test does the same for z with gran_1 and gran_2.
				if( Mathf.FloorToInt(ci.pos.x*10) == Mathf.FloorToInt((_cube.pos.x-0.79f)*10) && 
					Mathf.FloorToInt(ci.pos.z*10)   == Mathf.FloorToInt((_cube.pos.z )*10)){
						_cube.gran_3.SetActive(false);
						ci.gran_4.SetActive(false);
				}

				if( Mathf.FloorToInt(ci.pos.x*10) == Mathf.FloorToInt((_cube.pos.x)*10) && 
					Mathf.FloorToInt(ci.pos.z*10)   == Mathf.FloorToInt((_cube.pos.z-0.79f )*10)){
						_cube.gran_1.SetActive(false);
						ci.gran_2.SetActive(false);
				}

				if( Mathf.FloorToInt(ci.pos.x*10) == Mathf.FloorToInt((_cube.pos.x)*10) && 
					Mathf.FloorToInt(ci.pos.z*10)   == Mathf.FloorToInt((_cube.pos.z)*10)){
						// A cube already in the same cell hides this cube's top sprite.
						_cube.spr_top.enabled = false;
				}

			}
		}
	}

	/// <summary>
	/// Steps +z for rnd 0 or 1 and +x for 2 to 4, then switches axis if the step is occupied or
	/// pushes one coordinate more than 3.3 past the other; the switched step is not rechecked.
	/// Example: from (1.6,0,1.6) with rnd 3, x - z becomes 0.79, so it steps (0.79,0,0).
	/// </summary>
	Vector3 GetNextPosition(Vector3 _last_pos,bool isRightWay){
		int rnd = UnityEngine.Random.Range(0,5);
		Vector3 next_pos = Vector3.zero;

		if(rnd == 0 || rnd == 1){
			next_pos = new Vector3(0,0,0.79f);
			if(_last_pos.z + 0.79f - _last_pos.x > 3.3f || PositionInWork(_last_pos.x,_last_pos.z + 0.79f) ){
				next_pos = new Vector3(0.79f,0,0);
			}
		}else{
			next_pos = new Vector3(0.79f,0,0);
			if(_last_pos.x + 0.79f - _last_pos.z > 3.3f || PositionInWork(_last_pos.x+0.79f,_last_pos.z) ){
				next_pos = new Vector3(0,0,0.79f);
			}
		}

		return next_pos;
	}

	void GenerateLevelElements(int _count_element){
		
		bool isRightWay = true;
		for(int i=0; i<_count_element; i++){

			// Path 1 is stepped and added before path 2 steps, so path 2's occupancy check already
			// sees it.
			lastPosGenerate += GetNextPosition(lastPosGenerate,isRightWay);

			CubeInfo cube_info = InstanceCube();

			cube_info.tr.position = lastPosGenerate;
			cube_info.pos = lastPosGenerate;
			cube_info.ResetGrans();

			TestGrans(cube_info);

			// A one-in-seven chance per cube of showing a crystal.
			if(UnityEngine.Random.Range(0,7)==0){
				InitCristal(cube_info);	
			}

			// Added only after TestGrans, so the cube never matches itself in the same-cell test.
			listLevelElementsInWork.Add(cube_info);	

			lastPosGenerate2 += GetNextPosition(lastPosGenerate2,!isRightWay);

			cube_info = InstanceCube();
			cube_info.tr.position = lastPosGenerate2;
			cube_info.pos = lastPosGenerate2;

			cube_info.ResetGrans();
			TestGrans(cube_info);

			if(UnityEngine.Random.Range(0,7)==0){
				InitCristal(cube_info);	
			}

			listLevelElementsInWork2.Add(cube_info);
		}
	}

	// check exists position
	bool PositionInWork(float x,float z){
		foreach(CubeInfo ci in listLevelElementsInWork){
			if(ci.pos.x == x && ci.pos.z == z){ return true; }
		}
		foreach(CubeInfo ci in listLevelElementsInWork2){
			if(ci.pos.x == x && ci.pos.z == z){ return true; }
		}
		return false;	
	}

	// exforce destroy cube
	public void ElementExhaust(){
		// The start element animates out but is not queued for pooling.
		if(listLevelElementsInWork.Count > 0){
			listLevelElementsInWork[0].StartDestroyAnimation();
			if(!listLevelElementsInWork[0].isStartElement)
				listTmpElements.Add(listLevelElementsInWork[0]);
			listLevelElementsInWork.RemoveAt(0);
		}
		if(listLevelElementsInWork2.Count > 0){
			listLevelElementsInWork2[0].StartDestroyAnimation();
			if(!listLevelElementsInWork2[0].isStartElement)
				listTmpElements2.Add(listLevelElementsInWork2[0]);
			listLevelElementsInWork2.RemoveAt(0);
		}
	}

	// Generate Instances
	public CubeInfo InstanceCube(){
		CubeInfo ci;
		if(listBufferElements.Count>0){
			ci = listBufferElements[0];
			listBufferElements.RemoveAt(0);
		}else{
			// New instances spawn at the same parking spot DestroyCube uses.
			GameObject gm = (GameObject)Instantiate(cube_instance, new Vector3(-8.0f, 0,4.8f), Quaternion.identity);
			ci = gm.GetComponent<CubeInfo>();
		}
		return ci;
	}
	//End
	// remove cube to BufferInstances
	public void DestroyCube(CubeInfo _ci){
		// Resets crystals and animation state so a reused cube starts clean, and removes it from
		// whichever temp list holds it.
		if(_ci != null){
			DisableCristals(_ci);
			_ci.isDestroiyAnim = false;
			_ci.yPosAnim = 0;
			_ci.tr.position = new Vector3(-8.0f,0,4.8f);
			listTmpElements.Remove(_ci);
			listTmpElements2.Remove(_ci);
			listBufferElements.Add(_ci);
		}
	}
	//End
	// cristals
	public void DisableCristals(CubeInfo _ci){
		foreach(GameObject gm in _ci.bonus_cristals){
			gm.SetActive(false);
		}
	}

	public void InitCristal(CubeInfo _ci){
		// Score picks one crystal tier, e.g. 250 activates index 2; a score of 0, as right after
		// RegenerateLevel, shows none, and over 400 needs a fifth entry.
		if(Core.GetInstance().touch_scores > 400){
			_ci.bonus_cristals[4].SetActive(true);	
		}else
		if(Core.GetInstance().touch_scores > 300){
			_ci.bonus_cristals[3].SetActive(true);	
		}else
		if(Core.GetInstance().touch_scores > 200){
			_ci.bonus_cristals[2].SetActive(true);	
		}else
		if(Core.GetInstance().touch_scores > 100){
			_ci.bonus_cristals[1].SetActive(true);	
		}else
		if(Core.GetInstance().touch_scores > 0){
			_ci.bonus_cristals[0].SetActive(true);	
		}
	}
	//End
}
