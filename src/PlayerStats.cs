/*
 * Keeps the player's game statistics in PlayerPrefs, shows them on the main and rank screens, and
 * syncs them with a stats server through three form posts: get, add and update. Awake gives every
 * key a default value, fills the labels and pushes the local values with UpdateStats. After
 * sign-in, Update drives the rest. A true updateStats starts one DownloadData, whose reply
 * overwrites the prefs and labels and sets update_state_flag, so a later frame pushes them back. A
 * "fail" value in that reply also marks the record as missing, and AddData then posts a default
 * record.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class PlayerStats : MonoBehaviour {
	public Slider mainSlider;
	public Text mainCoins;
	public Text mainRankNo;
	public Slider rankSlider;
	/// <summary>
	/// Holds the id from DownloadData's reply, which is also written to PlayerPrefs; every form
	/// reads the id it sends from PlayerPrefs, not from this field.
	/// </summary>
	private string FB_ID;
	private string rank_name;
	//Rank Screen
	public Text Rank_No1;
	public Text Total_Games_played1;
	public Text Games_Won1;
	public Text Games_Lost1;
	public Text Coat_won1;
	public Text Goon_coat_won1;
	public Text Coins1;
	public Text Win_percentage1;
	public Text Total_coins_won1;
	public Text Rank_name1;
	public Text Current_rank_scores1;
	//Local Variables required to update Stats
	private int Rank_No;
	private int Total_Games_played;
	private int Games_Won;
	private int Games_Lost;
	private int Coat_won;
	private int Goon_coat_won;
	private int Coins;
	private float Win_percentage;
	private int Total_coins_won;
	private string Rank_name;
	private int Current_rank_scores;
	private int Rank_score_to_acheive;
	//other Variables
	public static bool updateStats;
	/// <summary>
	/// Starts as "failed", which matches neither "fail" nor "success", so AddData can only start
	/// after a DownloadData reply has written "fail" here.
	/// </summary>
	private string isAvailable;
	/// <summary>
	/// "fail" lets the next true updateStats start one DownloadData; Update sets it to "success"
	/// when it does, and AddData's reply may set it back to whatever value the server sent.
	/// </summary>
	private string isAdded;
	void Awake(){
		isAvailable = "failed";
		isAdded = "fail";
		updateStats = false;
		// A push left pending in PlayerPrefs (DownloadData's reply sets this flag) is sent now and
		// the flag cleared.
		if(PlayerPrefs.GetString("update_state_flag").Equals("true")){
			UpdateStats ();
			PlayerPrefs.SetString ("update_state_flag","false");
		}
	
		// Each line writes back the stored value, or the default when the key is missing, so every
		// key exists from here on; Coins, Total_Coins_Won and Rank_Name are kept as strings.
		PlayerPrefs.SetInt ("Rank_No",PlayerPrefs.GetInt("Rank_No",0));
		PlayerPrefs.SetInt ("Total_Games_Played",PlayerPrefs.GetInt("Total_Games_Played",0));
		PlayerPrefs.SetInt ("Games_Won",PlayerPrefs.GetInt("Games_Won",0));
		PlayerPrefs.SetInt ("Games_Lost",PlayerPrefs.GetInt("Games_Lost",0));
		PlayerPrefs.SetInt ("Coat_Won",PlayerPrefs.GetInt("Coat_Won",0));
		PlayerPrefs.SetInt ("Goon_Coat_Won",PlayerPrefs.GetInt("Goon_Coat_Won",0));
		PlayerPrefs.SetString ("Coins",PlayerPrefs.GetString("Coins","1000"));
		Debug.Log (PlayerPrefs.GetString("Coins"));
		PlayerPrefs.SetFloat ("Win_Percentage",PlayerPrefs.GetFloat("Win_Percentage",0));
		PlayerPrefs.SetString ("Total_Coins_Won",PlayerPrefs.GetString("Total_Coins_Won","0"));
		PlayerPrefs.SetString ("Rank_Name",PlayerPrefs.GetString("Rank_Name","Newbie"));
		PlayerPrefs.SetInt ("Current_Rank_Scores",PlayerPrefs.GetInt("Current_Rank_Scores",0));
		PlayerPrefs.SetInt ("Rank_Score_To_Acheive",PlayerPrefs.GetInt("Rank_Score_To_Acheive",0));

		PlayerPrefs.SetInt ("Slider_Value",PlayerPrefs.GetInt("Slider_Value",0));

	
		Rank_No1.text = PlayerPrefs.GetInt ("Rank_No").ToString ();
		mainRankNo.text = PlayerPrefs.GetInt ("Rank_No").ToString ();
		Total_Games_played1.text = PlayerPrefs.GetInt ("Total_Games_Played").ToString ();
		Games_Won1.text = PlayerPrefs.GetInt ("Games_Won").ToString ();
		Games_Lost1.text = PlayerPrefs.GetInt ("Games_Lost").ToString ();
		Coat_won1.text = PlayerPrefs.GetInt ("Coat_Won").ToString ();
		Goon_coat_won1.text = PlayerPrefs.GetInt ("Goon_Coat_Won").ToString ();
		Coins1.text = PlayerPrefs.GetString ("Coins").ToString ();
		mainCoins.text = PlayerPrefs.GetString ("Coins").ToString ();

		// Guards the division: with no games played the label is fixed at "0.0%". For example, 3
		// wins in 4 games gives 75.
		if (PlayerPrefs.GetInt ("Total_Games_Played") != 0) {
			
			Win_percentage = PlayerPrefs.GetInt ("Games_Won") / (float)PlayerPrefs.GetInt ("Total_Games_Played") * 100;

			// The text shows the stored Win_Percentage pref; the value just computed only chooses
			// the suffix: a whole number such as 75 gets ".0%", and 33.33 gets "%".
			if (Win_percentage % 1 == 0)
				Win_percentage1.text = PlayerPrefs.GetFloat ("Win_Percentage") + ".0%";
			else
				Win_percentage1.text = PlayerPrefs.GetFloat ("Win_Percentage") + "%";
		} else
			Win_percentage1.text = "0.0%";

		Total_coins_won1.text = PlayerPrefs.GetString ("Total_Coins_Won").ToString();
		// The shown name is derived from Rank_No through chooseRankName, not read from the
		// Rank_Name pref.
		rank_name = chooseRankName (PlayerPrefs.GetInt ("Rank_No"));
		Rank_name1.text = rank_name;
		// The next threshold is the current one plus half of it (integer division) plus 100. For
		// example, 200 gives 200 + 100 + 100 = 400, and 0 gives 100.
		int current_rank_scores_next = PlayerPrefs.GetInt("Rank_Score_To_Acheive") + (PlayerPrefs.GetInt("Rank_Score_To_Acheive")/2) + 100;

		Current_rank_scores1.text = PlayerPrefs.GetInt("Current_Rank_Scores").ToString() + "/"+ current_rank_scores_next.ToString();
		int a = PlayerPrefs.GetInt ("Current_Rank_Scores") - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
		int b = current_rank_scores_next - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
		// Progress runs from 0 to 100 between the two thresholds, and the float cast keeps the
		// fraction. With threshold 200, next 400 and score 300: a = 100, b = 200, giving 50. For a
		// threshold of 0 or more, b is at least 100.
		float value = ((float)a/b) * 100;
		rankSlider.value = value;
		mainSlider.value = value;
		// Every Awake ends by posting the local values to the update endpoint.
		UpdateStats ();
	}

	void Update(){
		// Until the social SDK reports a signed-in user, no push, download or add starts from
		// here.
		if (!FB.IsLoggedIn)
			return;
		// This picks up the flag that DownloadData's reply sets, so values just downloaded are
		// posted back one frame later.
		if (PlayerPrefs.GetString ("update_state_flag").Equals ("true")) {
			UpdateStats ();
			PlayerPrefs.SetString ("update_state_flag", "false");
		}
		if (updateStats == true) {
			// Runs at most once per "fail" value in isAdded, because the flag is flipped before
			// the coroutine starts.
			if (isAdded == "fail") {
				Debug.Log ("hhh");
				isAdded = "success";
				StartCoroutine (DownloadData ());
			}

			// This is true only after a DownloadData reply has reported "fail". AddData's own
			// check and its reset of updateStats keep it to one post.
			if (isAvailable == "fail") {
				StartCoroutine (AddData ());
			}

		}
			
	}

	public IEnumerator AddData()
	{
		// Posts a default record (1000 coins, everything else zero, the rank name for rank 0) for
		// the id in PlayerPrefs; setting isAvailable to "success" first keeps later calls from
		// posting again.
		if (isAvailable == "fail") {
			Debug.Log ("Hello");
			isAvailable = "success";
			updateStats = false;
			WWWForm form = new WWWForm();
			form.AddField("FB_ID", PlayerPrefs.GetString("FB_ID"));
			form.AddField("Rank_No","0");
			form.AddField("Total_Games_Played","0");
			form.AddField("Games_Won","0");
			form.AddField("Games_Lost","0");
			form.AddField("Coat_Won","0");
			form.AddField("Goon_Coat_Won","0");
			form.AddField("Coins","1000");
			form.AddField("Win_Percentage","0");
			form.AddField("Total_Coins_Won","0");
			// This local shadows the field rank_name and always holds chooseRankName(0), which is
			// "Newbie".
			string rank_name = chooseRankName(0);
			form.AddField("Rank_Name",rank_name);
			form.AddField("Current_Rank_Scores","0");
			form.AddField("Rank_Score_To_Acheive","0");
				

			HTTP.Request theRequest = new HTTP.Request( "post", "http://statsserver.example/add", form );

			theRequest.Send((request) => {

				bool result = false;
				Debug.Log(request.response.Text);
				// The keyword "as" could be used instead of a cast operator (works with reference types)
				Hashtable parsedResponse = (Hashtable)JSON.JsonDecode( request.response.Text, ref result );
				if(result == false)
				{
					Debug.LogWarning("Could not parse JSON response!");
				} 
				else 
				{
					// Each entry of the reply is handled on its own: a "fail" value is copied into
					// isAdded; any other value resets the labels to the defaults just posted, and
					// PlayerPrefs are left unchanged.
					foreach (DictionaryEntry pair in parsedResponse) 
					{	
						if(pair.Value.ToString() == "fail"){
							Debug.Log("enter room : "+ pair.Key+" "+pair.Value);
							isAdded = pair.Value.ToString();
						}else{
							Debug.Log("enter room : "+ pair.Key+" "+pair.Value);

							Rank_No1.text = "0";
							mainRankNo.text = "0";
							Total_Games_played1.text = "0";
							Games_Won1.text = "0";
							Games_Lost1.text = "0";
							Coat_won1.text = "0";
							Goon_coat_won1.text = "0";
							Coins1.text = "1000";
							mainCoins.text = "1000";
							Win_percentage1.text =  "0.0%" ;
							Total_coins_won1.text = "0";
							Rank_name1.text = rank_name;
							// This is what the progress formula gives for a threshold of 0: 0 +
							// 0/2 + 100 = 100.
							Current_rank_scores1.text = "0/100";
							isAdded = pair.Value.ToString();
							rankSlider.value = 0;
							mainSlider.value = 0;
						}
						Debug.Log("enter room : "+ pair.Key+" "+pair.Value);	
					}

				}

			});		
		}
		// The coroutine ends one frame after Send; the reply is handled only in the callback
		// passed to Send.
		yield return null;
	}

	public void UpdateStats(){
		// Any caller can request a push; this just starts UpdateData as a coroutine on this
		// behaviour.
		StartCoroutine (UpdateData());
	}

	public IEnumerator UpdateData()
	{
		Debug.Log ("Hello UpdateData");
		// Posts the values currently in PlayerPrefs; the field rank_name is refreshed from Rank_No
		// on the way.
		WWWForm form = new WWWForm();
		Debug.Log (PlayerPrefs.GetString ("FB_ID"));
		form.AddField("FB_ID", PlayerPrefs.GetString("FB_ID"));
		form.AddField("Rank_No",PlayerPrefs.GetInt("Rank_No"));
		form.AddField("Total_Games_Played",PlayerPrefs.GetInt("Total_Games_Played"));
		form.AddField("Games_Won",PlayerPrefs.GetInt("Games_Won"));
		form.AddField("Games_Lost",PlayerPrefs.GetInt("Games_Lost"));
		form.AddField("Coat_Won",PlayerPrefs.GetInt("Coat_Won"));
		form.AddField("Goon_Coat_Won",PlayerPrefs.GetInt("Goon_Coat_Won"));
		form.AddField("Coins",PlayerPrefs.GetString("Coins"));
		form.AddField("Win_Percentage","0");
		form.AddField("Total_Coins_Won",PlayerPrefs.GetString("Total_Coins_Won"));
		rank_name = chooseRankName(PlayerPrefs.GetInt("Rank_No"));
		form.AddField("Rank_Name",rank_name);
		form.AddField("Current_Rank_Scores",PlayerPrefs.GetInt("Current_Rank_Scores"));
		form.AddField("Rank_Score_To_Acheive",PlayerPrefs.GetInt("Rank_Score_To_Acheive"));

		HTTP.Request theRequest = new HTTP.Request( "post", "http://statsserver.example/update", form );

		theRequest.Send((request) => {
			bool result = false;
			Debug.Log(request.response.Text);
			// The keyword "as" could be used instead of a cast operator (works with reference types)
			Hashtable parsedResponse = (Hashtable)JSON.JsonDecode( request.response.Text, ref result );
			if(result == false)
			{
				Debug.LogWarning("Could not parse JSON response!");
			} 
			else 
			{
				foreach (DictionaryEntry pair in parsedResponse) 
				{					
					// A "fail" entry only logs; the labels keep their current text.
					if(pair.Value.ToString() == "fail"){
						Debug.Log("enter room : "+ pair.Key+" "+pair.Value);

					}else{
						Debug.Log("enter room : "+ pair.Key+" "+pair.Value);

						// Each non-"fail" entry in the reply refreshes every label from
						// PlayerPrefs, with the same derivations as Awake.
						Rank_No1.text = PlayerPrefs.GetInt ("Rank_No").ToString ();
						mainRankNo.text = PlayerPrefs.GetInt ("Rank_No").ToString ();
						Total_Games_played1.text = PlayerPrefs.GetInt ("Total_Games_Played").ToString ();
						Games_Won1.text = PlayerPrefs.GetInt ("Games_Won").ToString ();
						Games_Lost1.text = PlayerPrefs.GetInt ("Games_Lost").ToString ();
						Coat_won1.text = PlayerPrefs.GetInt ("Coat_Won").ToString ();
						Goon_coat_won1.text = PlayerPrefs.GetInt ("Goon_Coat_Won").ToString ();
						Coins1.text = PlayerPrefs.GetString ("Coins").ToString ();
						mainCoins.text = PlayerPrefs.GetString ("Coins").ToString ();

						if (PlayerPrefs.GetInt ("Total_Games_Played") != 0) {
							Win_percentage = PlayerPrefs.GetInt ("Games_Won") / (float)PlayerPrefs.GetInt ("Total_Games_Played") * 100;
							if (Win_percentage % 1 == 0)
								Win_percentage1.text = PlayerPrefs.GetFloat ("Win_Percentage") + ".0%";
							else
								Win_percentage1.text = PlayerPrefs.GetFloat ("Win_Percentage") + "%";

						} else
							Win_percentage1.text = "0.0%";

						Total_coins_won1.text = PlayerPrefs.GetString ("Total_Coins_Won").ToString() ;

						Rank_name1.text = rank_name;
						int current_rank_scores_next = PlayerPrefs.GetInt("Rank_Score_To_Acheive") + (PlayerPrefs.GetInt("Rank_Score_To_Acheive")/2) + 100;

						Current_rank_scores1.text = PlayerPrefs.GetInt("Current_Rank_Scores").ToString() + "/"+ current_rank_scores_next.ToString();
						int a = PlayerPrefs.GetInt ("Current_Rank_Scores") - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
						int b = current_rank_scores_next - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
						float value = ((float)a/b) * 100;
						rankSlider.value = value;
						mainSlider.value = value;

					}

				}

			}

		});	
		yield return null;
	}
	private IEnumerator DownloadData()
	{
			// Asks the server for the record of the id in PlayerPrefs and copies each returned
			// field into PlayerPrefs and its label.
			WWWForm form = new WWWForm();
			form.AddField("FB_ID", PlayerPrefs.GetString("FB_ID"));
			HTTP.Request theRequest = new HTTP.Request( "post", "http://statsserver.example/get", form );

			theRequest.Send((request) => {
				bool result = false;
				Debug.Log(request.response.Text);
				// The keyword "as" could be used instead of a cast operator (works with reference types)
				Hashtable parsedResponse = (Hashtable)JSON.JsonDecode( request.response.Text, ref result );
				if(result == false)
				{
					Debug.LogWarning("Could not parse JSON response!");
				} 
				else 
				{
					Debug.Log(parsedResponse.ContainsKey("data"));
					foreach (DictionaryEntry pair in parsedResponse) 
					{
						Debug.Log("enter room : "+ pair.Key+" "+pair.Value);
						// Any "fail" value in the reply marks the record as missing, which makes
						// Update start AddData.
						if(pair.Value.ToString() == "fail"){
							Debug.Log("enter room : "+ pair.Key+" "+pair.Value);
							isAvailable = "fail";
						}
							

						// The "data" value must be an ArrayList whose first element is a Hashtable
						// of the record's fields; only that first element is read.
						if(pair.Key.ToString() == "data"){
							Debug.Log("enter room : "+ pair.Key+" "+pair.Value);
							Debug.Log(pair.Value);
							ArrayList array1 = (ArrayList)pair.Value;
							Debug.Log(array1[0]);
							Hashtable table = (Hashtable) array1[0];
							foreach (DictionaryEntry kvp in table){
								Debug.Log("enter room : "+ kvp.Key+" "+kvp.Value);

								if(kvp.Key.ToString() == "FB_ID"){
									FB_ID = kvp.Value.ToString();
									PlayerPrefs.SetString("FB_ID",FB_ID);
								}else if(kvp.Key.ToString() == "Rank_No"){
									// Unboxing with (int) succeeds only if the decoder boxed the
									// number as an int; any other boxed type throws
									// InvalidCastException inside the callback.
									Rank_No = (int)kvp.Value;
									PlayerPrefs.SetInt("Rank_No",Rank_No);
									Rank_No1.text = Rank_No.ToString();
									mainRankNo.text = Rank_No.ToString();
									Debug.Log(PlayerPrefs.GetInt("Rank_No"));


								}else if(kvp.Key.ToString() == "Total_Games_Played"){
									Total_Games_played = (int)kvp.Value;
									PlayerPrefs.SetInt("Total_Games_Played",Total_Games_played);
									Total_Games_played1.text = Total_Games_played .ToString();
									Debug.Log(PlayerPrefs.GetInt("Total_Games_Played"));


								}else if(kvp.Key.ToString() == "Games_Won"){
									Games_Won = (int)kvp.Value;
									PlayerPrefs.SetInt("Games_Won",Games_Won);
									Games_Won1.text = Games_Won.ToString();
									Debug.Log(PlayerPrefs.GetInt("Games_Won"));


								}else if(kvp.Key.ToString() == "Games_Lost"){
									Games_Lost = (int)kvp.Value;
									PlayerPrefs.SetInt("Games_Lost",Games_Lost);
									Games_Lost1.text = Games_Lost.ToString();
									Debug.Log(PlayerPrefs.GetInt("Games_Lost"));


								}else if(kvp.Key.ToString() == "Coat_Won"){
									Coat_won = (int)kvp.Value;
									PlayerPrefs.SetInt("Coat_Won",Coat_won);
									Coat_won1.text = Coat_won.ToString();
									Debug.Log(PlayerPrefs.GetInt("Coat_Won"));


								}else if(kvp.Key.ToString() == "Goon_Coat_Won"){
									Goon_coat_won = (int)kvp.Value;
									PlayerPrefs.SetInt("Goon_Coat_Won",Goon_coat_won);
									Goon_coat_won1.text = Goon_coat_won.ToString();
									Debug.Log(PlayerPrefs.GetInt("Goon_Coat_Won"));
								}else if(kvp.Key.ToString() == "Coins"){
									Coins = (int)kvp.Value;
									PlayerPrefs.SetString("Coins",Coins.ToString ());
									Coins1.text = Coins.ToString() ;
									mainCoins.text = Coins.ToString() ;
									Debug.Log(PlayerPrefs.GetString("Coins"));

								}else if(kvp.Key.ToString() == "Win_Percentage"){
									
							// The server's value for this key is ignored: the percentage is
							// recomputed from the Games prefs and stored. Those prefs may not yet
							// hold this reply's counts, because they are updated in table order.
							if (PlayerPrefs.GetInt ("Total_Games_Played") != 0) {
									Win_percentage = PlayerPrefs.GetInt ("Games_Won") / (float)PlayerPrefs.GetInt ("Total_Games_Played") * 100;

									if (Win_percentage % 1 == 0){
										Win_percentage1.text = Win_percentage.ToString() + ".0%" ;
										PlayerPrefs.SetFloat ("Win_Percentage",Win_percentage);
									}else{
										Win_percentage1.text = Win_percentage.ToString() + "%" ;
										PlayerPrefs.SetFloat ("Win_Percentage",Win_percentage);
									}
								} else
									Win_percentage1.text = "0.0%";
										


								}else if(kvp.Key.ToString() == "Total_Coins_Won"){
									Total_coins_won = (int)kvp.Value;
									PlayerPrefs.SetString("Total_Coins_Won",Total_coins_won.ToString());
									Total_coins_won1.text = Total_coins_won.ToString() ;
									Debug.Log(PlayerPrefs.GetString("Total_Coins_Won"));

								}else if(kvp.Key.ToString() == "Rank_Name"){
									// The server's name is stored and shown as sent, while Awake
									// and UpdateData show a name derived from Rank_No.
									Rank_name = (string)kvp.Value;
									PlayerPrefs.SetString("Rank_Name",Rank_name);
									Rank_name1.text = Rank_name.ToString();
									Debug.Log(PlayerPrefs.GetString("Rank_Name"));

								}else if(kvp.Key.ToString() == "Current_Rank_Scores"){
									Current_rank_scores = (int)kvp.Value;
									PlayerPrefs.SetInt("Current_Rank_Scores",Current_rank_scores);
									Debug.Log(PlayerPrefs.GetInt("Current_Rank_Scores"));

								}else if(kvp.Key.ToString() == "Rank_Score_To_Acheive"){
									Rank_score_to_acheive = (int)kvp.Value;
									PlayerPrefs.SetInt("Rank_Score_To_Acheive",Rank_score_to_acheive);
									Debug.Log(PlayerPrefs.GetInt("Rank_Score_To_Acheive"));
									// Current_Rank_Scores is read back from PlayerPrefs here, so
									// the progress uses this reply's score only if that key came
									// earlier in the table's enumeration.
									int current_rank_scores_next = PlayerPrefs.GetInt("Rank_Score_To_Acheive") + (PlayerPrefs.GetInt("Rank_Score_To_Acheive")/2) + 100;

									Current_rank_scores1.text = PlayerPrefs.GetInt("Current_Rank_Scores").ToString() + "/"+ current_rank_scores_next.ToString();
									int a = PlayerPrefs.GetInt ("Current_Rank_Scores") - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
									int b = current_rank_scores_next - PlayerPrefs.GetInt ("Rank_Score_To_Acheive");
									float value = ((float)a/b) * 100;
									Debug.Log (value);
									rankSlider.value = value;
									mainSlider.value = value;
								}

							}
						}		

					}

				}
				// Set after every reply, even one that did not parse; Update then posts the stored
				// values back once the user is signed in.
				PlayerPrefs.SetString ("update_state_flag", "true");
			});	
			yield return null;
	}
	public string chooseRankName(int rank)
	{
		string rankName = string.Empty;
		// Bands of five ranks up to 39, then Legendary for 40 to 49 and King from 50. For example,
		// 12 gives "Skilled" and a negative rank gives "Newbie". The last test is always true when
		// it is reached, so the empty string is never returned.
		if (rank < 5) {
			rankName = "Newbie";

		} else if (rank < 10) {
			rankName = "Amature";

		} else if (rank < 15) {
			rankName = "Skilled";
		} else if (rank < 20) {
			rankName = "Semi-Pro";

		} else if (rank < 25) {
			rankName = "Professional";

		} else if (rank < 30) {
			rankName = "Advanced";
		} else if (rank < 35) {
			rankName = "Expert";
		} else if (rank < 40) {
			rankName = "World-Class";

		} else if (rank < 50) {
			rankName = "Legendary";
		} else if (rank >= 50) {
			rankName = "King";
		}
		return rankName;
	}



}
