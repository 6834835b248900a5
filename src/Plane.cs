/*
 * Runs one plane flight: each frame Update refreshes the saved name, money and day labels, adds
 * the per-frame increments tgspeed and tgalpha to speed and pitch, moves the plane, and stores the
 * best height and speed in PlayerPrefs. State goes KhoiDong → InRoad when KhoiDong() is called →
 * TackeOf once speed passes upgrades.maxSpeed → Flying on the first AlphaTang → OutOfFuel when
 * ProcessFuel pushes fuel past 97 → Landing on touching the collider named "Road". PositionStart
 * resets every field for a new run. Delay ends the run 1.5 s after landing and passes distance and
 * flight time to EndLevel. Start must run first so the manager references exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Plane : Singleton<Plane> {
	public GameObject clockAlpha;
	public GameObject btKhoidong;
	public GameObject clockFuell;
	public GameObject hand;
	public GameObject kimxang;
	public GameObject docao;
	public Text txtName;
	public Text txtMoney;
	public Text txtDay;
	public float speedMax;
	public float speed;
	public float hight;
	public float fuel;
	public bool isControl;
	public DateTime timeStart;
	public DateTime timeEnd;
	bool isStart;
	bool isAlpha;
	bool isFall;
	public bool isTangToc;
	public float alpha;
	/// <summary>
	/// Added to alpha every frame; the input handlers set this rather than alpha itself, so pitch
	/// keeps changing until ThaNut zeroes it.
	/// </summary>
	float tgalpha;
	public enum StatePlane
	{
		KhoiDong=0,
		InRoad,
		TackeOf,
		Flying,
		OutOfFuel,
		Landing
	}
	public StatePlane state;
	Upgrades upgrades;
	UIController uicontroller;
	GameManager game;
	MapManager map;
	AudioManager audio;
	Vector3 move;
	/// <summary>
	/// Vertical part of the move direction; 0 means level travel, and only ProcessOutOfFuel and
	/// PositionStart change it.
	/// </summary>
	float y;
	/// <summary>
	/// Added to speed every frame, e.g. 0.15 gives +1.5 over ten frames; negative while landing.
	/// </summary>
	float tgspeed;

	/// <summary>
	/// Fuel added per 0.1 s tick; with the default 1, fuel passes 97 after 98 ticks, about 9.8 s.
	/// </summary>
	float tgfuel;
	// Use this for initialization
	void Start () {
		upgrades=Singleton<Upgrades>.Instance;
		uicontroller=Singleton<UIController>.Instance;
		game=Singleton<GameManager>.Instance;
		map=Singleton<MapManager>.Instance;
		audio=Singleton<AudioManager>.Instance;

	}
	
	// Update is called once per frame
	void Update () {
		txtName.text=PlayerPrefs.GetString("MyName"+(PlayerPrefs.GetInt("Count")-1)+string.Empty);
		
		txtMoney.text=string.Empty+ PlayerPrefs.GetInt("Money")+" $";
		txtDay.text="Day "+(PlayerPrefs.GetInt("Day")+1);
		//spped cong dan
		speed+=tgspeed;

		//alpha cong dan
		alpha+=tgalpha;
		// Speed needle turns 10 degrees per unit, e.g. speed 5 gives -50 degrees.
		kimxang.transform.rotation=Quaternion.Euler(new Vector3(0,0,-speed*10));
		move=new Vector3(1,y,0);
		// Translate works in local space, so the move vector follows the plane's current pitch.
		transform.Translate(move*speed*Time.deltaTime);

		docao.transform.localPosition=new Vector3(0,gameObject.transform.localPosition.y,0);

		// Zeroing tgspeed stops acceleration at take-off; the hand hint stays visible until
		// AlphaTang hides it.
		if(speed>upgrades.maxSpeed&&state==StatePlane.InRoad){
			state=StatePlane.TackeOf;
			tgspeed=0;
			hand.gameObject.SetActive(true);

		}
		if(isStart){
			Camera.main.transform.position=new Vector3(transform.position.x,transform.position.y,-10);
			transform.rotation=Quaternion.Euler(new Vector3(0,0,alpha));
			clockAlpha.transform.rotation=Quaternion.Euler(new Vector3(0,0,alpha*2));

		}
		else{
			transform.rotation=Quaternion.Euler(Vector3.zero);
		}
		if(state==StatePlane.OutOfFuel){
			ProcessOutOfFuel();
		}
		// While landing, tgspeed -0.1 lowers speed each frame, e.g. from 3 in 30 frames; once it
		// reaches 0 motion and pitch are cleared.
		if(state== StatePlane.Landing &&  speed<=0){
			tgspeed=0;
			speed=0;
			tgalpha=0;
			alpha=0;
		}
		// Best height and speed are reset to 0 by KhoiDong, so they hold this run's records.
		if(gameObject.transform.position.y>PlayerPrefs.GetFloat("DoCao")){
			PlayerPrefs.SetFloat("DoCao",gameObject.transform.position.y);
			PlayerPrefs.Save();
		}
		if(speed>PlayerPrefs.GetFloat("Speed")){
			PlayerPrefs.SetFloat("Speed",speed);
			PlayerPrefs.Save();
		}

		// After Fall, pitch drops 0.8 per frame until it passes -45 (about 57 frames from level),
		// while speed keeps rising 0.01 per frame until landing.
		if(isFall&&state!=StatePlane.Landing){
			if(alpha>-45){
				tgalpha=-0.8f;
				tgspeed=0.01f;
			}
			else{
				tgalpha=0;
			}
		}

		if(state==StatePlane.KhoiDong){
			tgspeed=0;
		}


	}
	/// <summary>
	/// Processes the alpha when out of fuel.
	/// </summary>
	public void ProcessOutOfFuel(){
		// With the nose level or up, the path bends down by 0.01 per frame; nose down, y ends at
		// the saved "doroi2" value, or else sinks toward -1, and speed gains 0.005 per frame.
		if(alpha>=0){
			y-=0.01f;
		}
		else if(PlayerPrefs.HasKey("doroi2")){

			if(y<PlayerPrefs.GetFloat("doroi2")){
				y-=0.01f;
			}
			y=PlayerPrefs.GetFloat("doroi2");
			speed+=0.005f;
		}
		else{
			if(y>-1){
				y-=0.01f;
				speed+=0.005f;
			}
		}
	}

	/// <summary>
	/// Positions the start.
	/// </summary>
	public void PositionStart(){
		// The collider is re-enabled here because Delay disables it after a landing.
		gameObject.transform.position=Vector3.zero;
		audio.Play();
		gameObject.GetComponent<Collider2D>().enabled=true;
		transform.rotation=Quaternion.Euler(Vector3.zero);
		Camera.main.transform.position=new Vector3(0,0,-10);
		gameObject.GetComponent<ChangedSpritePlan>().ChangedSprite();
		state=StatePlane.KhoiDong;
		isStart=false;
		isControl=false;
		isFall=false;
		alpha=0;
		speed=0;
		fuel=0;
		tgalpha=0;
		y=0;
		tgfuel=0;
		tgspeed=0;
	}
	/// <summary>
	/// The first up-press after take-off speed switches TackeOf to Flying and plays the take-off
	/// sound; pitch then rises 0.2 per frame until ThaNut.
	/// </summary>
	public void AlphaTang(){
		if(!isControl){
				if(state==StatePlane.TackeOf||state==StatePlane.Flying||state==StatePlane.OutOfFuel){
				if(state==StatePlane.TackeOf){
					state=StatePlane.Flying;
					hand.gameObject.SetActive(false);
					
					ConfirmSound();
				}
				tgalpha=0.2f;
			}
		}

	}
	public void AlphaGiam(){
		if(!isControl){
			// Nose-down is refused during TackeOf, so the plane can't dive before it has started
			// flying.
			if(state==StatePlane.Flying||state==StatePlane.OutOfFuel){
				tgalpha=-0.2f;
			}	
		}
	}
	public void ThaNut(){
		tgalpha=0;
	}
	public void TangToc(){
		if(!isControl && state!=StatePlane.OutOfFuel &&!isTangToc && state==StatePlane.Flying){
			gameObject.GetComponent<ChangedSpeed>().TangToc();
		}
	}
	public void KhoiDong(){
		if(state == StatePlane.KhoiDong){
			state=StatePlane.InRoad;
			gameObject.GetComponent<ChangedSpritePlan>().ChangedStartAnimation();
			game.CanhBaoNguyHiem();
			alpha=0;
			isStart=true;
			isControl=false;
			isFall=false;
			isTangToc=false;
			game.Play();
			PlayerPrefs.SetFloat("DoCao",0);
			PlayerPrefs.SetFloat("Speed",0);
			PlayerPrefs.Save();
			timeStart=DateTime.Now;
			if(PlayerPrefs.HasKey("nhienlieu")){
				// A saved "nhienlieu" overrides the default burn of 1 per tick, and a saved
				// "giatoctgspeed" overrides the default runway acceleration of 0.15 per frame.
				tgfuel=PlayerPrefs.GetFloat("nhienlieu");
			}
			else{
				tgfuel=1;
			}
			if(PlayerPrefs.HasKey("giatoctgspeed")){
				tgspeed=PlayerPrefs.GetFloat("giatoctgspeed");
			}
			else{
				tgspeed=0.15f;
			}
			InvokeRepeating("ProcessFuel",0.1f,0.1f);
			btKhoidong.GetComponent<Animator>().SetTrigger("Run");


		}
	}
	//Audio
	public void ConfirmSound(){
		// Plans 0 to 2 share one sound; any value outside 0 to 4 plays nothing.
		switch(PlayerPrefs.GetInt("Plan")){
			case 0:
				audio.ChangedAudioPlan("CatCanh3May");
				break;
			case 1:
				audio.ChangedAudioPlan("CatCanh3May");
				break;
			case 2:
				audio.ChangedAudioPlan("CatCanh3May");
				break;
			case 3:
				audio.ChangedAudioPlan("CatCanhBoing");
				break;
			case 4:
				audio.ChangedAudioPlan("CatCanhGypsy");
				break;
			
		}
	}

	// xử lí cot xang
	public void ProcessFuel(){
		fuel+=tgfuel;
		// The fuel gauge turns one degree per fuel unit.
		clockFuell.transform.localRotation=Quaternion.Euler(new Vector3(0,0,fuel));
		if(fuel>97){
			state=StatePlane.OutOfFuel;
			gameObject.GetComponent<ChangedSpritePlan>().ChangedEndAnimation();
			// CancelInvoke stops this repeating ProcessFuel call itself.
			CancelInvoke();
			if(PlayerPrefs.GetInt("Plan")==3){
				audio.ChangedAudioPlan("HaCanhBoing");
			}
			if(PlayerPrefs.GetInt("Plan")==4){
				audio.ChangedAudioPlan("HaGypsy");
			}

		}
	}

	public void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.name=="Road"){
			// Only the first touch of the road counts, so game.Day runs once per landing.
			if(state!=StatePlane.Landing){
				state=StatePlane.Landing;
				alpha=0;
				tgspeed=-0.1f;
				game.Day();
				StartCoroutine("Delay");
				// After Fall, isControl is already true, so a crash landing gets no success sound
				// and the camera keeps following.
				if(!isControl){
					audio.ChangedAudioPlan("HaCanhThanhCong");

					isStart=false;
					isControl=true;
				}
		
			}


		}



	}
	IEnumerator Delay(){
		yield return new WaitForSeconds(1.5f);
		tgspeed=0;
		gameObject.GetComponent<Collider2D>().enabled=false;
		speed=0;
		uicontroller.ShowPanelEndLevel();
		CancelInvoke();
		timeEnd=DateTime.Now;
		// Distance is x rounded and parsed back from text, e.g. 123.6 becomes 124.
		string str=string.Empty+Mathf.Round(gameObject.transform.position.x);
		int distance=int.Parse(str);
		TimeSpan timeFly=timeEnd.Subtract(timeStart);
		Singleton<EndLevel>.Instance.CheckDistance(distance,timeFly);
		audio.PlayTinhQuangDuong();

	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.name=="Boder"){
		    // Spawns the next map piece 66.68 units past the border's parent, at height 0.9.
		    map.CloneMap(new Vector3(other.transform.parent.position.x+66.68f,0.9f));
		}
		if(other.name=="Bonus1"){
			Destroy(other.gameObject);
			GameObject coin=Instantiate(Resources.Load("Prefabs/Coin")) as GameObject;
			coin.gameObject.transform.position=gameObject.transform.position;
			audio.Bonus(0);
			// Coin value comes from the saved "Bonus1", or 30 when none is saved.
			if(PlayerPrefs.HasKey("Bonus1")){
				coin.GetComponent<Coin>().SetStart(PlayerPrefs.GetInt("Bonus1"));
				game.ChangedMoney(PlayerPrefs.GetInt("Bonus1"));
			}
			else{
				coin.GetComponent<Coin>().SetStart(30);
				game.ChangedMoney(30);
			}

		}
		if(other.name=="Bonus2"){
			CancelInvoke();
			Destroy(other.gameObject);
			GameObject coin=Instantiate(Resources.Load("Prefabs/Coin")) as GameObject;
			coin.gameObject.transform.position=gameObject.transform.position;
			coin.GetComponent<Coin>().SetStart("Fuel: 20");
			audio.Bonus(1);
			// Refund of 20 is floored at 0, e.g. 15 gives 0 and 60 gives 40; if fuel already ran
			// out, the ticks cancelled above stay stopped.
			if(fuel<=97){
				if(fuel-20<0){
					fuel=0;
				}
				else{
				fuel-=20;
				}
				InvokeRepeating("ProcessFuel",0.1f,0.1f);
			}
		}
	}



	public void Fall(){
		// Stops fuel ticks and locks out player input.
		CancelInvoke();
		isControl=true;
		isFall=true;
	}



}
