/*
 * Checks asset bundle versions at game start and downloads the assets that need updating. The
 * CheckAsstes coroutine loads the manifest bundled with the build and the manifest saved locally,
 * and registers their entries with AssetManager. It then fetches the server manifest and lets
 * CheckVersion choose which assets to download. Each chosen asset runs in its own _DownAsset
 * coroutine, with about eleven running at once at most. These coroutines share the counters
 * downNum, failNum and curDown with CheckAsstes, which waits on allAssetDown, retries each failure
 * once, then marks the first run done and calls OverStart. SetServerVersion, or OnServerVersion,
 * supplies the updateUrl that every fetch is built on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;


public class AssetUpdate:UIWindow
{
	private bool waitVersion = true;	
	private string updateUrl = string.Empty; 
	private Language lanList = new Language();
	private GameObject objDownTip;
	private bool bInStart ;
	private UILabel labDownT;
	private UILabel labBtn;
	private GameObject objProcess;
	private uint serverVersion;
	private int needUpCount;
	private string _DecompressE;
	private bool bInit = false;
	private UILabel labProcess;
	private UILabel labTip;
	private UISlider sliderProcess;
	/// <summary>
	/// Raised each time a download starts. UpdateTimeOut compares it with tempDownIndex to time how
	/// long no new download has begun.
	/// </summary>
	private int curUpIndex = -1;
	/// <summary>
	/// Assets whose first download attempt failed. CheckAsstes downloads each of them once more,
	/// and _DownAsset checks membership here to tell a retry from a first attempt.
	/// </summary>
	private List<AssetsData> downFailList = new List<AssetsData>();
	private int tempDownIndex = -1;
	private float tempTime = 0f;
	private float fDownTime = 30f;
	/// <summary>
	/// Runs the guarded private Init first, because the label writes below would otherwise hit
	/// unset fields.
	/// </summary>
	public void Init (Language lan)
	{
		lanList = lan;
		bInStart = true;
		this.Init ();
		labDownT.text = lan.tiplist [12].str;
		labBtn.text = lan.tiplist [11].str;
		labTip.text = lan.tiplist [6].str;
		labProcess.text = string.Empty;
		sliderProcess.sliderValue = 0;
	}

	public void OnServerVersion ()
	{
		this.SetServerVersion (1, AssetDownUrl);	
	}

	public static string AssetDownUrl
	{
		get
		{
			string m_strUrl=string.Empty;
			m_strUrl = UnitySingleton<GameApp>.Instance.Gameconfigure.RUrl.Url + "android/";

			return m_strUrl;
		}
	}






	public void SetServerVersion (uint version, string updateUrl)
	{
		waitVersion = false;	
		serverVersion = version;
		this.updateUrl = updateUrl;	
	}

	/// <summary>
	/// Maps a package level to a file name: -1 gives "AssestPakage_All.zip" and 3 gives
	/// "AssestPakage_3.zip".
	/// </summary>
	private string AssestBigPackage (int assestPLevel)
	{
		string sName = string.Empty;
		switch (assestPLevel) {
		case(-1):
			sName = "AssestPakage_All.zip";
			break;
		default:
			sName = "AssestPakage_" + assestPLevel + ".zip";
			break;
		}
		return sName;
	}

	public IEnumerator CheckAsstes ()
	{
		Init ();
		downNum = 0;
		curDown = 0;
		failNum = 0;
		canDownStart = false;
		allAssetDown = false;
		AssetsXml serverSetting = null;	
		AssetsXml streamingSetting =null;	
		AssetsXml persistentSetting =null;

		// If the bundled manifest fails to load, the error is only logged and an empty manifest
		// takes its place, so the loops below run zero times.
		string url = Helper.GetAssetPath("UpdateClient.unity3d");
		WWW www = new WWW(url);
		yield return www;
		if( www.error == null )
		{
			streamingSetting=MyXML.LoadXml<AssetsXml>(www.assetBundle.mainAsset as TextAsset);
			www.assetBundle.Unload(false);
			www=null;
		}
		else 
		{
			Helper.LogError(www.error);
		}

		if (streamingSetting == null)
			streamingSetting = new AssetsXml();
		
		// The bundled basic level is the starting AssetLevel. A higher saved level replaces it
		// below.
		UnitySingleton<GameApp>.Instance.AssetLevel = streamingSetting.BasicLevel;
		
		for (int i=0; i<streamingSetting.AssetsList.Count; i++) {
			UnitySingleton<AssetManager>.Instance.SetAssetsInfo (streamingSetting.AssetsList [i]);	
		}
		www=null;

		
		
		// K_PAS holds the manifest of assets already downloaded. _DownAsset rewrites it after each
		// successful download.
		string sTemp = LocalSetting.GetString ("K_PAS");
		if (!string.IsNullOrEmpty (sTemp)) {
			persistentSetting=MyXML.LoadData<AssetsXml>(sTemp);
			sTemp=string.Empty;
		}
		
		if (persistentSetting == null) {
			persistentSetting = new AssetsXml ();
		} else {
			if (persistentSetting.BasicLevel > UnitySingleton<GameApp>.Instance.AssetLevel)
				UnitySingleton<GameApp>.Instance.AssetLevel = persistentSetting.BasicLevel;
			for (int i=0; i<persistentSetting.AssetsList.Count; i++) {
				UnitySingleton<AssetManager>.Instance.SetAssetsInfo (persistentSetting.AssetsList [i]);	
			}
		}		

		// With updates switched off, the coroutine ends here without calling OverStart, leaving
		// only the local manifests registered.
		if (GameApp.gameShows.UpdateOff) 
			yield break;
		url = updateUrl + "UpdateServer.unity3d";
		float failTime = 20f;
		float filePro = 0;
		url=Helper.GetNoCacheURL(url);
		WWW wwwServer = new WWW(url);
		// Gives up once 20 seconds pass with no rise in progress. Each rise resets the timer.
		while (!wwwServer.isDone) {
			failTime -= Time.deltaTime;
			if(wwwServer.progress>filePro)
			{
				filePro=wwwServer.progress;
				failTime=20f;
			}
			if(failTime<0.01f && wwwServer!=null)
			{break;}
			yield return 1;
		}
		// Any error or exception here ends the coroutine with nothing downloaded and without
		// calling OverStart.
		try{
		if( wwwServer.error == null )
		{
			serverSetting=MyXML.LoadXml<AssetsXml>(wwwServer.assetBundle.mainAsset as TextAsset);
			wwwServer.assetBundle.Unload(false);
			wwwServer=null;
		}
		else
		{
			Helper.LogError(wwwServer.error + "  url:" + url);
			yield break;
		}
		}
		catch(Exception e)
		{
		    Helper.LogError(e);
			wwwServer = null;
			serverSetting = null;
			yield break;
		}
		if (serverSetting == null) {
			serverSetting = new AssetsXml ();	
			yield break;
		}

		// When the server basic version sorts after the bundled one, assets alone cannot bring the
		// client up to date, so only needUpdateProgram is set.
		if( string.Compare(serverSetting.BasicVersion,streamingSetting.BasicVersion)>0 )
		{
			// need  get new Apk
			UnitySingleton<GameApp>.Instance.needUpdateProgram = true;
			yield break;
		}
		
		List<AssetsData>	upAssets = CheckVersion (serverSetting, streamingSetting, persistentSetting);
		
		needUpCount = upAssets.Count;
		if (needUpCount > 0) {
			UIGameStart.Instance.SetVersionState(UpdateState.DownAsset);
			// The saved manifest takes the bundled basic version, so the next run compares against
			// this build.
			persistentSetting.BasicVersion = streamingSetting.BasicVersion;
			
			UnitySingleton<GameApp>.Instance.bHaveUp  = true;
			labProcess.text = "0%";
			allAssetDown = false;

			
			// FRIST_INGAME stays empty until a full update finishes. On the first run the
			// coroutine shows DownTip and waits here until Btn_SureDown sets canDownStart in
			// OnUIEvent.
			if (LocalSetting.GetString ("FRIST_INGAME").Equals (string.Empty)) {
				canDownStart = false;
				objDownTip.SetActive (true);
			}
			else
				canDownStart=true;
			if(allAssetDown == false)
			{
				while(canDownStart == false)
				{
					yield return 1;
				}
			}
		} else {
			allAssetDown = true;
		}
		
		objProcess.SetActive (true);
		if (!Directory.Exists (AssetManager.SaveRootPath)) {
			Directory.CreateDirectory (AssetManager.SaveRootPath);
		}
		// StartCoroutine runs _DownAsset up to its first yield, so curDown is already raised when
		// it is checked. The loop pauses while more than ten downloads are in flight.
		foreach(var v in upAssets)
		{
			StartCoroutine (_DownAsset (v, persistentSetting,upAssets.Count));
			while(curDown > 10)
			{
				yield return 1;
			}
		}

		while (allAssetDown == false ) {
			yield return 1;
		}
		
		// First-pass failures are retried with the counters reset and TotalNum set to the failure
		// count. If nothing failed, allAssetDown stays true and the second wait falls through.
		if(downFailList.Count >0)
		{
			allAssetDown = false;
		}
		downNum = 0;
		failNum = 0;
		for(int i=0; i< downFailList.Count; ++i)
		{
			StartCoroutine (_DownAsset (downFailList[i], persistentSetting,downFailList.Count));
			while(curDown > 10)
			{
				yield return 1;
			}
		}

		while (allAssetDown == false ) {
			yield return 1;
		}

		labProcess.text = "100%";
		// Records that a full update pass finished, so later runs skip the confirmation.
		LocalSetting.SetString ("FRIST_INGAME", "1");
		UIGameStart.Instance.OverStart ();
	}

	private int downNum = 0;
	private int curDown = 0;
	private int failNum = 0;
	private bool canDownStart = false;
	private bool bcheckDownTime = false;
	private float curProgress = 0;
	private bool allAssetDown = false;
	private WWW _wwwDepr;
	/// <summary>
	/// Downloads one asset from updateUrl plus its UpdateVersion folder and saves it. Every exit
	/// lowers curDown and raises downNum or failNum. Whichever call brings their sum up to TotalNum
	/// sets allAssetDown.
	/// </summary>
	private IEnumerator _DownAsset (AssetsData data ,AssetsXml persistentSetting,int TotalNum)
	{
		float failTime = 20f;
		float filePro = 0;
		string downUrl = UnitySingleton<AssetManager>.Instance.GetUrl (updateUrl + data.UpdateVersion + "/", data.Name);
		curDown ++;
		downUrl=Helper.GetNoCacheURL(downUrl);
		WWW www = new WWW (downUrl);
		curUpIndex ++;
		while (!www.isDone) {
			failTime -= Time.deltaTime;
			if(www.progress>filePro)
			{
				filePro=www.progress;
				failTime=20f;
			}
			// A stall on the first pass only queues the asset in downFailList. A stall during the
			// retry, when the asset is already listed, updates the progress display instead.
			if(failTime<0.01f && www!=null)
			{
				curDown--;
				failNum ++;
				if(downFailList.Contains(data)){
					if(downNum+failNum >= TotalNum){
						labProcess.text = "100%";
						sliderProcess.sliderValue =1;
					}
	                else{
					    // Example: with TotalNum 4, downNum 2 and failNum 1, the label shows
					    // "75.00%" while the slider shows 0.5, because the slider counts only
					    // successes.
					    labProcess.text = ((float)(downNum+failNum) / (float)TotalNum * 100f).ToString ("0.00") + "%";
					    sliderProcess.sliderValue =(float)downNum / (float)TotalNum;
					}

				}else{
					downFailList.Add(data);
				}

				if(downNum+failNum>= TotalNum)
				   allAssetDown = true;
				www = null;
				yield break;
			}
			yield return 1;
		}
		
		yield return www;
		
		curDown--;
		if (www.error  == null) {
			// SaveAsset catches its own errors, so a failed write still counts as a success here
			// and the manifest is still saved.
			SaveAsset (data, www.bytes, persistentSetting);

			LocalSetting.SetData<AssetsXml>("K_PAS",persistentSetting);
			downNum++;
			
			labProcess.text = ((float)downNum / (float)TotalNum * 100f).ToString ("0.00") + "%";
			sliderProcess.sliderValue =(float)downNum / (float)TotalNum;
			if(downNum+failNum >= TotalNum) 
			    allAssetDown = true;
		} else {
			Helper.LogError (www.error);
			Helper.LogError(downUrl);
			failNum ++;
			if (downFailList.Contains(data)) {
					if(downNum+failNum >= TotalNum){
						labProcess.text = "100%";
						sliderProcess.sliderValue =1;
					}
				else{
					labProcess.text = ((float)(downNum+failNum) /(float)TotalNum * 100f).ToString ("0.00") + "%";
						sliderProcess.sliderValue =(float)downNum / (float)TotalNum;
					}
				
			} else {
					downFailList.Add (data);
			}

			if (downNum + failNum >= TotalNum)
					allAssetDown = true;

		}
		www = null;
	}
	/// <summary>
	/// Writes the bytes to SaveRootPath plus the asset name and ".unity3d". It then marks the asset
	/// as held locally (Pos 1) in AssetManager and in the given manifest. Errors are logged, not
	/// thrown.
	/// </summary>
	private void SaveAsset (AssetsData data, byte[] bytes, AssetsXml savePath)
	{
		string dirPath = AssetManager.SaveRootPath;

		try {
			string filePath = dirPath + data.Name + ".unity3d";
			// Rejects names that resolve outside the folder. For example, the name "../x" under
			// root "/data/a/" resolves to "/data/x.unity3d" and fails the prefix check.
			if (!IsInsideFolder (dirPath, filePath))
				throw new IOException ("Asset path outside save folder: " + data.Name);
			FileStream fs = File.Create (filePath);
			fs.Write (bytes, 0, bytes.Length);
			fs.Close ();
			
			data.Pos = 1;
			UnitySingleton<AssetManager>.Instance.SetAssetsInfo (data);
			savePath.SetForUpdate (data); 
		} catch (Exception e) {
			Helper.LogError("下载文件保存失败：" + data.Name);
			Helper.LogException(e);
		}
	}

	/// <summary>
	/// Resolves both paths to full form and tests with an ordinal prefix match. An empty baseDir is
	/// treated as the current directory.
	/// </summary>
	private static bool IsInsideFolder (string baseDir, string filePath)
	{
		string root = Path.GetFullPath (string.IsNullOrEmpty (baseDir) ? "." : baseDir);
		// The trailing separator stops a sibling such as "/data/ab/f" from matching the root
		// "/data/a".
		if (!root.EndsWith (Path.DirectorySeparatorChar.ToString ()) && !root.EndsWith (Path.AltDirectorySeparatorChar.ToString ()))
			root += Path.DirectorySeparatorChar;
		string full = Path.GetFullPath (filePath);
		return full.StartsWith (root, StringComparison.Ordinal);
	}

	/// <summary>
	/// Called every fixed step. It adds time while curUpIndex is unchanged and resets tempTime
	/// whenever a new download has started.
	/// </summary>
	private void UpdateTimeOut ()
	{
		if (tempDownIndex == curUpIndex) {
			tempTime += Time.deltaTime;
		} else {
			tempDownIndex = curUpIndex;
			tempTime = 0;
		}
	}
	
	
	public override void OnUIEvent (string name, EUIEvent envent)
	{
		switch (name) {
		// Confirms the first-run download prompt and releases the wait in CheckAsstes.
		case "Btn_SureDown":
			objDownTip.SetActive (false);
			canDownStart = true;
			break;
		}
	}
	
	
	
	/// <summary>
	/// For each server entry, compares the bundled, saved and server versions. It returns the
	/// assets to download and registers the local copy of every other asset with AssetManager.
	/// </summary>
	public List<AssetsData> CheckVersion (AssetsXml server, AssetsXml streaming, AssetsXml persistent)
	{
		string strT = "Need Update :";
		List<AssetsData>	upAssets = new List<AssetsData> ();
		string streamingVesion="", persistentVesion="", serverVesion="";

		foreach (AssetsData datas in server.AssetsList) {
			int iVista = 0;
			streamingVesion = streaming.GetVesion (datas.Name);	
			persistentVesion = persistent.GetVesion (datas.Name);	
			serverVesion = datas.UpdateVersion;
			// Builds a fresh entry so the server manifest's own entries are left unchanged.
			AssetsData _Data = new AssetsData ();	
			_Data.Name = datas.Name;
			_Data.Type = datas.Type;
			_Data.Vesion = datas.Vesion;
			_Data.UpdateVersion = datas.UpdateVersion;
			_Data.strMaterials = datas.strMaterials;
			
			// Helper.CompareString picks the source. A result of 2 queues a download, 0 uses the
			// bundled copy (Pos 0), and 1 uses the saved copy (Pos 1). Any other value leaves the
			// asset unregistered.
			iVista = Helper.CompareString (streamingVesion, persistentVesion, serverVesion);
			switch (iVista) {
			case 2:
				upAssets.Add (_Data);
				break;
			case 0:
				_Data.Pos = 0;
				AssetsData _1	= streaming.GetData (datas.Name, datas.Type);
				if (_1 != null) {
					_Data.Clone (_1);
					_1 = null;
					UnitySingleton<AssetManager>.Instance.SetAssetsInfo (_Data);	
				}
				break;
			case 1:
				_Data.Pos = 1;
				AssetsData _2 = persistent.GetData (datas.Name, datas.Type);
				if (_2 != null) {
					_Data.Clone (_2);
					_2 = null;
					UnitySingleton<AssetManager>.Instance.SetAssetsInfo (_Data);	
				}
				break;

			}
		}

		// The list of needed updates is logged on every call, even when it is empty.
		strT = strT + upAssets.Count + "\n";
		foreach (AssetsData d in upAssets) {
			strT = strT + d.Name + "\n";	
		}
		Helper.LogError(strT);
		return upAssets;
	}
	
	/// <summary>
	/// Stores each entry's Vesion in PlayerPrefs under the asset name.
	/// </summary>
	public void UpdateAsstes (List<AssetsData> needUpdateList)
	{
		for (int i =0; i< needUpdateList.Count; i++) {
			PlayerPrefs.SetString (needUpdateList [i].Name, needUpdateList [i].Vesion);
		}
	}

	/// <summary>
	/// Looks up the child widgets once. The bInit guard makes repeat calls from Init(Language) and
	/// CheckAsstes do nothing.
	/// </summary>
	private void Init ()
	{
		if (bInit) {
			return;	
		}
		bInit = true;
		
		labProcess = this.transform.FindChild ("ObjProcess/Label_process").GetComponent<UILabel> ();
		labTip= this.transform.FindChild ("ObjProcess/Label_Tips").GetComponent<UILabel> ();
		sliderProcess = this.transform.FindChild ("ObjProcess/Slider_Plan").GetComponent<UISlider> ();
		
		objDownTip = this.transform.FindChild ("DownTip").gameObject;
		labDownT= objDownTip.transform.FindChild ("Lable").GetComponent<UILabel> ();
		labBtn= objDownTip.transform.FindChild ("Btn_SureDown/Label").GetComponent<UILabel> ();
		objProcess = this.transform.FindChild ("ObjProcess").gameObject;
		// The progress panel stays hidden until CheckAsstes reaches the download stage.
		objProcess.SetActive (false);
	}
	void FixedUpdate ()
	{
		UpdateTimeOut ();
	}
}
