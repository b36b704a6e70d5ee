/*
 * Keeps the circus challenge's scene objects in static fields, found by name in Start, which must
 * run before either static method is called. ChallangeFailed clears the generated level, stops the
 * spike wall and puts it back at its start point, and shows the failed panel. challangeSuccess
 * also resets the wall, shows the success panel, and adds the coin reward that matches
 * currentChallenge, saving it through PixelData.
 */
using UnityEngine;
using System.Collections.Generic;

public class CircusLevelController : MonoBehaviour {

	public static GameObject circusUIPanel;
	public static GameObject circusFailedPanel;
	public static GameObject circusSuccessPanel;
	public static LevelGenerator levelGenerator;
	public static SpikeWall spikeWall;
	public static int goldReward = 500;
	public static int silverReward = 250;
	public static int bronzeReward = 100;
	/// <summary>
	/// Must be gold, silver or bronze for challangeSuccess to pay a reward; any other value,
	/// including this initial one, pays nothing.
	/// </summary>
	public static string currentChallenge="null";
	private static Dictionary<string, int> bk;
	// Use this for initialization
	void Start () {
		levelGenerator = GameObject.Find("LevelGenerator").GetComponent<LevelGenerator>();
		circusUIPanel = GameObject.Find("CircusStartPanel");
		circusFailedPanel = GameObject.Find("CircusFailedPanel");
		circusSuccessPanel = GameObject.Find("CircusSuccessPanel");
		spikeWall = GameObject.Find("SpikesWall").GetComponent<SpikeWall>();
		circusFailedPanel.SetActive(false);
		circusSuccessPanel.SetActive(false);
	}

	public static void ChallangeFailed(){
		levelGenerator.DestroyOldLevel();
		circusUIPanel.SetActive(true);
		circusFailedPanel.SetActive(true);
		spikeWall.spikeMoveSpeed = 0;
		spikeWall.gameObject.transform.position = spikeWall.startPoint.position;
	}

	public static void challangeSuccess(){
		spikeWall.spikeMoveSpeed = 0;
		spikeWall.gameObject.transform.position = spikeWall.startPoint.position;
		circusUIPanel.SetActive(true);
		circusSuccessPanel.SetActive(true);
		
		switch (currentChallenge){
		
		case "gold":
			PixelData.coins += goldReward;
			PixelData.Save();
			break;
		case "silver":
			PixelData.coins += silverReward;
			PixelData.Save ();
			break;
		case "bronze":
			PixelData.coins += bronzeReward;
			PixelData.Save ();
			break;
		}
	}

}
