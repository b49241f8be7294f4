using UnityEngine;
using System.Collections;
using System;

public class ScoreManager : MonoSingleton<ScoreManager>
{
	private const string SecretKey = "YOUR_SECRET_KEY";
	private const string AddScoreUrl = "http://highscores.example/bluesbowling/addscore.php?"; 
	private const string HighscoreUrl = "http://highscores.example/bluesbowling/display.php";

	public string BestPlayers
	{
		get;
		private set;
	}
	public bool Processing
	{
		get;
		private set;
	}

	public override void Initialize()
	{
		BestPlayers = "Getting online results";
		// Set before the coroutine starts, so callers see a pending request at once.
		Processing = true;
		StartCoroutine(GetScores());
	}

	public string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
		
		MD5.MD5 md5 = new MD5.MD5();
		md5.ValueAsByte = bytes;
		string hashString = md5.FingerPrint.ToLower();
		Debug.Log(hashString);
		// Lowercase hex, left-padded with zeros to at least 32 characters.
		return hashString.PadLeft(32, '0');
	}

    public void SubmitScores(string playerName, int score)
    {
        StartCoroutine(PostScores(playerName, score));
    }
	
	// remember to use StartCoroutine when calling this function!
	IEnumerator PostScores(string playerName, int score)
	{
		print("Post scores " + playerName + " " + score);
		//This connects to a server side php script that will add the name and score.
		// Supply it with a string representing the players name and the players score.
		string hash = Md5Sum(playerName + score + SecretKey);
		string postUrl = AddScoreUrl + "name=" + WWW.EscapeURL(playerName) + "&score=" + score + "&hash=" + hash;
		
		// Post the URL to the site and create a download object to get the result.
		WWW hsPost = new WWW(postUrl);
		yield return hsPost; // Wait until the download is done
		
		if (hsPost.error != null)
		{
			print("There was an error posting the high score: " + hsPost.error);
		}
	}
	
	// Get the scores from the server.
	// remember to use StartCoroutine when calling this function!
	public IEnumerator GetScores()
	{
        Debug.Log("GET SCORES");
		Processing = true;
		// The error text is set first and only replaced on success, so a failed request leaves it
		// showing.
		BestPlayers = "Error getting\nonline results";
		WWW hsGet = new WWW(HighscoreUrl);
		yield return hsGet;

        if (hsGet.error != null)
        {
            print("There was an error getting the high score: " + hsGet.error);
        }
        else
        {
            BestPlayers = hsGet.text;
        }
        // Cleared after both success and failure.
        Processing = false;
	}
}
