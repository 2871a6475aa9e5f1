/*
 * Plays or stops audio for a cutscene action and advances the script at once, without waiting for
 * the sound to finish.
 */
using UnityEngine;

public class SitcomSound : SitcomSystem.Action
{
	public SitcomSound() : base()
	{
	}
	public override void runAction()
	{
		switch (this.action)
		{
			case "play music":
				this.playMusic();
				break;
			case "stop music":
				this.stopMusic();
				break;
			case "play effect":
				this.playEffect();
				break;
		}
	}
	
	private void playMusic()
	{
	    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
	    int id = jObject["id"].ToObject<int>();
	    GameObject target = null;
		// The optional "target" names a scene object looked up with GameObject.Find; when it is
		// absent, null is passed to AudioSystem.play.
		if (jObject.Property("target") != null)
		{
	        target = GameObject.Find(jObject["target"].ToString());
		}
		AudioSystem.Instance.play(id, target, AudioSystem.SwitchType.Fade, "Sitcom");
	    
	    runNextAction();
	}
	
	private void stopMusic()
	{
		AudioSystem.Instance.stopBackgroundMusic();
		runNextAction();
	}
	
	private void playEffect()
	{
	    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
	    int id = jObject["id"].ToObject<int>();
	    GameObject target = null;
		if (jObject.Property("target") != null)
		{
	        target = GameObject.Find(jObject["target"].ToString());
		}
		// This is the same call as in playMusic, so "play effect" and "play music" behave alike
		// here.
		AudioSystem.Instance.play(id, target, AudioSystem.SwitchType.Fade, "Sitcom");
        
        runNextAction();
	}
}
