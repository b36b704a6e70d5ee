using UnityEngine;
using System.Globalization;

/// <summary>
/// Enables saving and loading of more complicated data structures
/// to and from PlayerPrefs.
/// </summary>
public class PlayerPrefsPro
{
	// -- Vector2 -------------------------------------------------------------

	/// <summary>
	/// Stores a Vector2 structure in PlayerPrefs.
	/// </summary>
	/// <param name='key'>
	/// The name of the Vector2 parameter.
	/// </param>
	/// <param name='value'>
	/// The Vector2 data to save.
	/// </param>
	public static void SetVector2 (string key, Vector2 value)
	{
		// Stored as "(x, y)", such as "(1, 2.25)", unrounded and with a culture-free decimal
		// point; the getter depends on that format.
		PlayerPrefs.SetString (key, string.Format (CultureInfo.InvariantCulture, "({0:R}, {1:R})", value.x, value.y));
	}
	
	/// <summary>
	/// Retrieves a Vector2 structure from PlayerPrefs.
	/// If key does not exist, parses Vector2.zero.
	/// </summary>
	/// <returns>
	/// The Vector2 data from PlayerPrefs.
	/// </returns>
	/// <param name='key'>
	/// The name of the Vector2 parameter to retrieve.
	/// </param>
	public static Vector2 GetVector2 (string key)
	{
		return GetVector2 (key, Vector2.zero);
	}

	/// <summary>
	/// Retrieves a Vector2 structure from PlayerPrefs.
	/// If key does not exist, parses defaultValue.
	/// </summary>
	/// <returns>
	/// The Vector2 data from PlayerPrefs.
	/// </returns>
	/// <param name='key'>
	/// The name of the Vector2 parameter to retrieve.
	/// </param>
	/// <param name='defaultValue'>
	/// The data to return if key doesn't exist.
	/// </param>
	public static Vector2 GetVector2 (string key, Vector2 defaultValue)
	{
		// A missing key and an empty string both return the default.
		key = PlayerPrefs.GetString (key);
		if (string.IsNullOrEmpty(key)) {
			return defaultValue;
		}
		else {
			//Cutting off the brackets locally on front and back
			string [] newString = key.Substring (1, key.Length-2).Split (',');
			
			//Parsing string fragments
			float x = float.Parse (newString [0], CultureInfo.InvariantCulture);
			float y = float.Parse (newString [1], CultureInfo.InvariantCulture);
			
			//Reassembling new Vector3 and returning value
			Vector3 temp = new Vector3 (x, y);
			return (Vector2) temp;
		}
	}
	
	// -- Vector3 -------------------------------------------------------------
	
	/// <summary>
	/// Stores a Vector3 structure in PlayerPrefs.
	/// </summary>
	/// <param name='key'>
	/// The name of the Vector3 parameter.
	/// </param>
	/// <param name='value'>
	/// The Vector3 data to save.
	/// </param>
	public static void SetVector3 (string key, Vector3 value)
	{
		// Stored as "(x, y, z)", such as "(1, 2.25, 3)".
		PlayerPrefs.SetString (key, string.Format (CultureInfo.InvariantCulture, "({0:R}, {1:R}, {2:R})", value.x, value.y, value.z));
	}
	
	/// <summary>
	/// Retrieves a Vector3 structure from PlayerPrefs.
	/// If key does not exist, parses Vector3.zero.
	/// </summary>
	/// <returns>
	/// The Vector3 data from PlayerPrefs.
	/// </returns>
	/// <param name='key'>
	/// The name of the Vector3 parameter to retrieve.
	/// </param>
	public static Vector3 GetVector3 (string key)
	{
		return GetVector3(key, Vector3.zero);
	}
	
	/// <summary>
	/// Retrieves a Vector3 structure from PlayerPrefs.
	/// If key does not exist, parses defaultValue.
	/// </summary>
	/// <returns>
	/// The Vector3 data from PlayerPrefs.
	/// </returns>
	/// <param name='key'>
	/// The name of the Vector3 parameter to retrieve.
	/// </param>
	/// <param name='defaultValue'>
	/// The data to return if key doesn't exist.
	/// </param>
	public static Vector3 GetVector3 (string key, Vector3 defaultValue)
	{
		key = PlayerPrefs.GetString (key);
		if (string.IsNullOrEmpty(key)) {
			return defaultValue;
		}
		else {
			//Cutting off brackets locally on front and back
			string [] newString = key.Substring (1, key.Length-2).Split (',');
			
			//Parsing string fragments
			float x = float.Parse (newString [0], CultureInfo.InvariantCulture);
			float y = float.Parse (newString [1], CultureInfo.InvariantCulture);
			float z = float.Parse (newString [2], CultureInfo.InvariantCulture);
			
			//Reassembling new Vector3 and returning value
			Vector3 temp = new Vector3 (x, y, z);
			return temp;
		}
	}
}
