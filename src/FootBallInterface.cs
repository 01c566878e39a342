/*
 * Lazily created singleton that opens the soccer VR splash scene. It packs behave, match id and
 * camera slot into JSON and attaches it, after start-scene arguments, as the scene's "initData"
 * bundle before showing it.
 */
using LitJson;
using RallaLia.UI;

public class FootBallInterface
{
	private static FootBallInterface _instance;
	public static FootBallInterface Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new FootBallInterface();
			}
			return _instance;
		}
	}

	public void InvokeFootBall(string behave, int carmeraP, int matchId)
	{
		JsonData json = new JsonData();
		json["behave"] = new JsonData(behave);
		// Both ints are cast to long, so they are stored as long JsonData values.
		json["matchId"] = new JsonData((long)matchId);
		json["defaultSlot"] = new JsonData((long)carmeraP);

		ContextDefine.scene_soccerVR_Splash.AddBundle("initData", new string[]
		{
			"StartScene",
			"startSoccerVR",
			"MatchInfo",
			JsonMapper.ToJson(json)

		});

		Singleton<ContextManager>.Instance.Show(ContextDefine.scene_soccerVR_Splash);
	}
}
