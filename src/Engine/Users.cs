namespace Engine {
	/// <summary>
	/// A Facebook user: a friend of the player, or the sender of a request.
	/// </summary>
	public class FBUser {
		public string Name { get; set; }
		public string FirstName { get; set; }
		public string ImageUrl { get; set; }
	}

	public class FBRequest {
		public FBUser From { get; set; }
	}

	public class Level {
		public int LevelNum { get; set; }
	}

	public class User {
		public Level Level { get; set; }
	}

	public class UserManager {
		public static UserManager Instance { get; } = new UserManager();

		/// <summary>
		/// The signed-in player, set by whoever signs the player in.
		/// </summary>
		public User User { get; set; }
	}
}
