// Stand-in for the leaderboard and account service's client (Scoreloop.CoreSocial.API). The service side lives in
// memory in this process; every reply comes back in a later frame's Update, through a behaviour on a
// new GameObject() that the client makes.
using System;
using System.Collections.Generic;
using Scoreloop.CoreSocial.API.Model;
using UnityEngine;
using Range = Scoreloop.CoreSocial.API.Model.Range;

namespace Scoreloop.CoreSocial.API
{
	public class ConfigurationBuilder
	{
		public string GameName, GameId, GameSecret, GameCurrency, AwardsContent;
		public Version GameVersion;
		public Dictionary<string, object> Options = new Dictionary<string, object>();

		public void SetGame(string name, Version version, string id, string secret, string currency)
		{
			GameName = name;
			GameVersion = version;
			GameId = id;
			GameSecret = secret;
			GameCurrency = currency;
		}

		public void SetGame(string name, int major, int minor, string id, string secret, string currency)
		{
			SetGame(name, new Version(major, minor), id, secret, currency);
		}

		public void SetOption(string key, object value) { Options[key] = value; }
		public void SetAwardsContent(string content, string locale = null) { AwardsContent = content; }
	}

	public class ScoreloopClient
	{
		public ConfigurationBuilder Configuration;
		public int Timeout;
		internal Replies replies = new GameObject().AddComponent<Replies>();

		public ScoreloopClient(ConfigurationBuilder configuration) { Configuration = configuration; }

		public ScoreloopClient(Version version, string gameId, string gameSecret, string gameCurrency)
		{
			Configuration = new ConfigurationBuilder();
			Configuration.SetGame(string.Empty, version, gameId, gameSecret, gameCurrency);
		}

		public void CreateSessionController() { }
		public IUserController CreateUserController() { return new UserController(this); }
		public IScoresController CreateScoresController() { return new ScoresController(this); }
		public IScoreController CreateScoreController() { return new ScoreController(this); }
		public IAchievementController CreateAchievementController() { return new AchievementController(this); }
	}

	/// <summary>
	/// Hands each reply back in the Update of a frame after the one that asked.
	/// </summary>
	class Replies : MonoBehaviour
	{
		List<KeyValuePair<int, Action>> waiting = new List<KeyValuePair<int, Action>>();

		internal void Later(Action reply) { waiting.Add(new KeyValuePair<int, Action>(Time.frameCount, reply)); }

		void Update()
		{
			foreach (KeyValuePair<int, Action> r in waiting.ToArray())
				if (r.Key < Time.frameCount) {
					waiting.Remove(r);
					r.Value();
				}
		}
	}

	public interface IRequestController
	{
		Error Error { get; }
		event EventHandler<RequestControllerEventArgs<IRequestController>> RequestFailed;
		event EventHandler<RequestControllerEventArgs<IRequestController>> RequestCancelled;
	}

	public interface IUserController : IRequestController
	{
		User User { get; }
		event EventHandler<RequestControllerEventArgs<IUserController>> UserLoaded;
		event EventHandler<RequestControllerEventArgs<IUserController>> UserUpdated;
		void Load(UserLoadScope scope);
		void Update(string login, string email);
	}

	public interface IScoresController : IRequestController
	{
		Score[] Scores { get; }
		ScoreSearchList GlobalSearchList { get; }
		event EventHandler<RequestControllerEventArgs<IScoresController>> ScoresLoaded;
		ScoreSearchList CreateScoreSearchList(ScoreSearchListTimeScope time, ScoreSearchListCountryScope country, ScoreSearchListSocialScope social);
		void LoadScores(ScoreSearchList list, Range range, int mode);
	}

	public interface IScoreController : IRequestController
	{
		event EventHandler<RequestControllerEventArgs<IScoreController>> ScoreSubmitted;
		Score CreateScore(double result, int mode);
		void Submit(Score score);
	}

	public interface IAchievementController : IRequestController
	{
		Achievement Achievement { get; }
		event EventHandler<RequestControllerEventArgs<IAchievementController>> AchievementSubmitted;
		void SetAchieved(string name);
		void Submit(Achievement achievement);
	}

	public interface IChallengesController : IRequestController
	{
		Challenge[] Challenges { get; }
	}

	public interface IGamesController : IRequestController
	{
		Game[] Games { get; }
	}

	class RequestController : IRequestController
	{
		protected ScoreloopClient client;
		public Error Error { get; set; }
		public event EventHandler<RequestControllerEventArgs<IRequestController>> RequestFailed;
		public event EventHandler<RequestControllerEventArgs<IRequestController>> RequestCancelled;

		internal RequestController(ScoreloopClient client) { this.client = client; }

		protected void Fail(int detail)
		{
			Error = new Error { ErrorDetail = detail };
			if (RequestFailed != null)
				RequestFailed(this, new RequestControllerEventArgs<IRequestController>(this, Error));
		}
	}

	class UserController : RequestController, IUserController
	{
		public User User { get; set; }
		public event EventHandler<RequestControllerEventArgs<IUserController>> UserLoaded;
		public event EventHandler<RequestControllerEventArgs<IUserController>> UserUpdated;

		internal UserController(ScoreloopClient client) : base(client) { }

		public void Load(UserLoadScope scope)
		{
			client.replies.Later(() => {
				User = new User { Login = ScoreloopService.SessionUser.Login, Email = ScoreloopService.SessionUser.Email };
				if (UserLoaded != null)
					UserLoaded(this, new RequestControllerEventArgs<IUserController>(this, null));
			});
		}

		public void Update(string login, string email)
		{
			client.replies.Later(() => {
				UserUpdateDetailsMask failed = ScoreloopService.UpdateSessionUser(login, email);
				if (failed != UserUpdateDetailsMask.None)
					Fail((int)failed);
				else if (UserUpdated != null)
					UserUpdated(this, new RequestControllerEventArgs<IUserController>(this, null));
			});
		}
	}

	class ScoresController : RequestController, IScoresController
	{
		public Score[] Scores { get; set; }
		public event EventHandler<RequestControllerEventArgs<IScoresController>> ScoresLoaded;

		internal ScoresController(ScoreloopClient client) : base(client) { }

		public ScoreSearchList GlobalSearchList { get { return new ScoreSearchList(); } }

		public ScoreSearchList CreateScoreSearchList(ScoreSearchListTimeScope time, ScoreSearchListCountryScope country, ScoreSearchListSocialScope social)
		{
			return new ScoreSearchList { TimeScope = time, CountryScope = country };
		}

		public void LoadScores(ScoreSearchList list, Range range, int mode)
		{
			client.replies.Later(() => {
				Scores = ScoreloopService.Ranked(list, range, mode);
				if (ScoresLoaded != null)
					ScoresLoaded(this, new RequestControllerEventArgs<IScoresController>(this, null));
			});
		}
	}

	class ScoreController : RequestController, IScoreController
	{
		public event EventHandler<RequestControllerEventArgs<IScoreController>> ScoreSubmitted;

		internal ScoreController(ScoreloopClient client) : base(client) { }

		public Score CreateScore(double result, int mode) { return new Score { Result = result, Mode = mode }; }

		public void Submit(Score score)
		{
			client.replies.Later(() => {
				ScoreloopService.Add(ScoreloopService.SessionUser, score.Result, score.Mode, DateTime.UtcNow);
				if (ScoreSubmitted != null)
					ScoreSubmitted(this, new RequestControllerEventArgs<IScoreController>(this, null));
			});
		}
	}

	class AchievementController : RequestController, IAchievementController
	{
		public Achievement Achievement { get; set; }
		public event EventHandler<RequestControllerEventArgs<IAchievementController>> AchievementSubmitted;

		internal AchievementController(ScoreloopClient client) : base(client) { }

		public void SetAchieved(string name) { Achievement = new Achievement { Name = name }; }

		public void Submit(Achievement achievement)
		{
			client.replies.Later(() => {
				ScoreloopService.Achievements.Add(achievement.Name);
				if (AchievementSubmitted != null)
					AchievementSubmitted(this, new RequestControllerEventArgs<IAchievementController>(this, null));
			});
		}
	}

	/// <summary>
	/// The service side, in memory for the process. The host may seed other players' scores and start it over.
	/// </summary>
	public static class ScoreloopService
	{
		internal static User SessionUser;
		public static List<string> Achievements;
		static List<User> users;
		static List<Score> scores;

		static ScoreloopService() { Reset(); }

		/// <summary>
		/// Starts over with only the session user, "player" from "PL", who has no email.
		/// </summary>
		public static void Reset()
		{
			SessionUser = new User { Login = "player", Country = "PL" };
			users = new List<User> { SessionUser };
			scores = new List<Score>();
			Achievements = new List<string>();
		}

		/// <summary>
		/// Another player's score, made at the given time.
		/// </summary>
		public static void AddScore(string login, string country, double result, int mode, DateTime time)
		{
			User user = users.Find(u => u.Login == login);
			if (user == null)
				users.Add(user = new User { Login = login, Country = country });
			Add(user, result, mode, time);
		}

		internal static void Add(User user, double result, int mode, DateTime time)
		{
			scores.Add(new Score { User = user, Result = result, Mode = mode, Time = time });
		}

		/// <summary>
		/// The mode's scores best first, ranked from 1, within the range; the 24-hour list keeps only the last 24
		/// hours' scores of the session user's country.
		/// </summary>
		internal static Score[] Ranked(ScoreSearchList list, Range range, int mode)
		{
			List<Score> kept = scores.FindAll(s => s.Mode == mode
				&& (list.TimeScope != ScoreSearchListTimeScope._24Hours || s.Time > DateTime.UtcNow.AddHours(-24))
				&& (list.CountryScope != ScoreSearchListCountryScope.My || s.User.Country == SessionUser.Country));
			kept.Sort((a, b) => b.Result.CompareTo(a.Result));
			List<Score> page = new List<Score>();
			for (int i = range.Offset; i < kept.Count && i < range.Offset + range.Length; i++)
				page.Add(new Score { User = kept[i].User, Result = kept[i].Result, Mode = mode, Rank = i + 1 });
			return page.ToArray();
		}

		/// <summary>
		/// An empty login is invalid, an email without '@' is invalid (no email is allowed), and a login that another
		/// user holds is taken; otherwise the session user takes both.
		/// </summary>
		internal static UserUpdateDetailsMask UpdateSessionUser(string login, string email)
		{
			UserUpdateDetailsMask failed = UserUpdateDetailsMask.None;
			if (string.IsNullOrEmpty(login))
				failed |= UserUpdateDetailsMask.NameInvalid;
			if (!string.IsNullOrEmpty(email) && !email.Contains("@"))
				failed |= UserUpdateDetailsMask.EmailInvalid;
			if (failed == UserUpdateDetailsMask.None && users.Exists(u => u != SessionUser && u.Login == login))
				failed = UserUpdateDetailsMask.NameTaken;
			if (failed == UserUpdateDetailsMask.None) {
				SessionUser.Login = login;
				SessionUser.Email = email;
			}
			return failed;
		}
	}
}
