using UnityEngine;
using System.Collections;
using System;

public class Social : Singleton<Social> {
	DateTime timeStart;
	int tg;
	void Start () {
		timeStart=DateTime.Now;
			if(!PlayerPrefs.HasKey("Notification")){
				// Both reminders are scheduled once per install; the "Notification" key guards
				// against scheduling them again.
				MyAdvertisement.Notification("Let’s keep flying with Flight! ",20,23,1);
				MyAdvertisement.Notification("Game Flight: Have you flown today?  ",12,22,2);
				PlayerPrefs.SetString("Notification","Notification");
				PlayerPrefs.Save();
			}
		}
	#region API
	public void Rate(){
		MyAdvertisement.RateGoogle();
	}	
	public void ShareFace(){
		StartCoroutine(TakeScreenshot());
	}
	
	public void HienLeaderBoar(){
		MyAdvertisement.HienLeaderBoar();
	}
	public void ReportLeaderBoard(int score){
		MyAdvertisement.ReportLeaderBoard(score);
	}
	public void ShareGmail(){
		string fileName="shot.png";
		Application.CaptureScreenshot(fileName);
		// The screenshot is written under persistentDataPath, and that full path is passed on for
		// sharing.
		MyAdvertisement.PathExternalStore(Application.persistentDataPath +"/shot.png");
	}
	/// <summary>
	/// hien quãng cáo co thể đóng dc màn hình ko bắt buoc 
	/// </summary>
	public void ShowFullQuangCao(){
		TimeSpan timeFly=DateTime.Now.Subtract(timeStart);
		// Total elapsed whole seconds. A full-screen ad shows at most once every 350 s (about 5.8
		// minutes), and each showing restarts the timer.
		tg=timeFly.Days*24*60*60+timeFly.Hours*60*60+timeFly.Minutes*60+timeFly.Seconds;
		if(tg>350){
			timeStart=DateTime.Now;
			MyAdvertisement.ShowFullNormal();
		}
	}
	#endregion
	public void FeedBack(){
		MyAdvertisement.FeedBack();
	}

	IEnumerator TakeScreenshot(){
		// ReadPixels needs the frame to be fully rendered, so capture waits until the end of the
		// frame.
		yield return new WaitForEndOfFrame();//doi đến hết 1 khung hinh
		Texture2D snap = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);//tao 1 frame đẻ lấy khung hình từ device
		snap.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);//tạo bức ảnh từ devices đc tạo ra trên
		snap.Apply();//apply de luu lại
		//Sharing the image
		ShareForMyFriends("giúp tôi với",snap);
		Destroy(snap);
	}
	void ShareForMyFriends(string message,Texture2D image){
		//lay ra 1 mang byte
		byte[] dataByte=image.EncodeToPNG();
		// The PNG goes to the current Android activity as Base64 through its StartShareFace
		// method, so this only works on Android.
		string textInByte=Convert.ToBase64String(dataByte);//convert qua 1 chuoi kí tự
		AndroidJavaClass ajc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("StartShareFace", new string[]{ textInByte });//send ra ngoài
	}
}
