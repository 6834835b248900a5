/*
 * WriteData reads the saved plan, city, money and upgrade values from PlayerPrefs, packs them into
 * Data, converts that to JSON with LitJson and only logs the result; missing keys read as 0.
 */
using UnityEngine;
using LitJson;

public class SaveData : Singleton<SaveData> {
	JsonData jsonData;
	 public void WriteData(){
		Data data = new Data(
			PlayerPrefs.GetInt("Plan"),
			PlayerPrefs.GetInt("City"),
			PlayerPrefs.GetInt("Money"),
			PlayerPrefs.GetFloat("giatoctgspeed"),
			PlayerPrefs.GetFloat("giatocfly"),
			PlayerPrefs.GetFloat("doroi1"),
			PlayerPrefs.GetFloat("doroi2"),
			PlayerPrefs.GetFloat("nhienlieu"),
			PlayerPrefs.GetFloat("Bonus1"),
			PlayerPrefs.GetFloat("Bonus2"));
		 jsonData=JsonMapper.ToJson(data);



		Debug.Log(jsonData);	
	 }
}
public class Data{
	public int plan;
	public int city;
	public int money;
	public string giatocspeed;
	public string giatocfly;
	public string doroi1;
	public string doroi2;
	public string nhienlieu;
	public string bonus1;
	public string bonus2;
	/// <summary>
	/// Float values are stored as strings built by concatenation, e.g. 0.15f becomes "0.15"; the
	/// three whole-number values stay ints.
	/// </summary>
	public Data(int plan,int city,int money,float giatocspeed,float giatocfly,float doroi1,float doroi2,
				float nhienlieu,float bonus1,float bonus2){
		this.plan=plan;
		this.city=city;
		this.money=money;
		this.giatocspeed=string.Empty+giatocspeed;
		this.giatocfly=string.Empty+giatocfly;
		this.doroi1=string.Empty+doroi1;
		this.doroi2=string.Empty+doroi2;
		this.nhienlieu=string.Empty+nhienlieu;
		this.bonus1=string.Empty+bonus1;
		this.bonus2=string.Empty+bonus2;

	}
}
