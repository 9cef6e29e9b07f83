// Stand-in for the leaderboard service's data types (Scoreloop.CoreSocial.API.Model): only what the game names.
using System;

namespace Scoreloop.CoreSocial.API.Model
{
	public class User
	{
		public string Login;
		public string Email;
		internal string Country;
	}

	public class Score
	{
		public User User;
		public int Rank;
		public double Result;
		internal int Mode;
		internal DateTime Time;
	}

	public class Achievement
	{
		internal string Name;
	}

	public class Challenge
	{
	}

	public class Game
	{
	}

	public struct Range
	{
		internal int Offset, Length;
		public Range(int offset, int length) { Offset = offset; Length = length; }
	}

	public enum UserLoadScope { Full }

	/// <summary>
	/// Why a user update failed; several at once print comma-joined, lowest first.
	/// </summary>
	[Flags]
	public enum UserUpdateDetailsMask { None = 0, EmailInvalid = 1, NameInvalid = 2, NameTaken = 4 }

	public enum ScoreSearchListTimeScope { All, _24Hours }
	public enum ScoreSearchListCountryScope { All, My }
	public enum ScoreSearchListSocialScope { None }

	public class ScoreSearchList
	{
		internal ScoreSearchListTimeScope TimeScope;
		internal ScoreSearchListCountryScope CountryScope;
	}

	public class Error
	{
		public int ErrorDetail;
		public override string ToString() { return ((UserUpdateDetailsMask)ErrorDetail).ToString(); }
	}

	public class RequestControllerEventArgs<T> : EventArgs
	{
		public T Controller;
		public Error Error;
		public RequestControllerEventArgs(T controller, Error error) { Controller = controller; Error = error; }
	}
}
