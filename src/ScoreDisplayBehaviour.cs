/*
 * Shows a leaderboard page in this object's TextMesh. Start requests global scores and subscribes
 * DisplayScores, which rewrites the text each time a Score[] notification arrives.
 */
using UnityEngine;
using Scoreloop.CoreSocial.API;
using Scoreloop.CoreSocial.API.Model;

/// <summary>
/// Scoreboard displays highscores.
/// </summary>
public class ScoreDisplayBehaviour : MonoBehaviour
{
	public string title;
	public int offset;
	
	public GameObject loadingScoresText;
	public TextMesh yourScore;
	
	public int count = 50;
	
	private TextMesh scoreboard;
	
	void Start()
	{
		scoreboard=GetComponent<TextMesh>();
		OnlineScoresController.instance.GetScores(0,0);
		
		scoreboard.text=title + "\n";
		
		yourScore.text="your score:\n" + PlayerPrefs.GetInt("LocalScore") + "\n";
		
		NotificationDispatcher<Score[]>.AddReceiver (new NotificationListener<Score[]>(DisplayScores));
	}
	
	void OnDisable ()
	{
		NotificationDispatcher<Score[]>.RemoveReceiver (new NotificationListener<Score[]>(DisplayScores));
	}
	
	void DisplayScores(Score[] scores, string ctx)
	{
		loadingScoresText.SetActiveRecursively(false);
		
		string text=title + "\n";
		
		// Rows start at offset, so leading scores can be skipped. A 25-character login is cut to
		// its first 18 characters plus "...", and the result is truncated to an int.
		for (int i = offset; i < scores.Length; i++)
		{
			string userName=scores[i].User.Login;
			
			if(userName.Length > 20)
			{
				userName=userName.Substring(0,18) + "...";
			}
			
			text+=scores[i].Rank + ". " + userName + " scored " + ((int)scores[i].Result) + "\n";
		}
		
		scoreboard.text=text;
	}
}
