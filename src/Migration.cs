/*
 * Takes old and new version strings and a user; its body is empty.
 */
using Engine;

public class Migration {
	public static void Migrate( string oldVersion, string newVersion, Engine.User user ) {

	}
}
