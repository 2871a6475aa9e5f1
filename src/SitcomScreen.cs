/*
 * Runs screen-level cutscene effects (masks, fades, tips and colour dyes). Each effect opens the
 * shared mask window and, once the window has loaded, reads the action's JSON PARAM to drive it.
 * Every effect passes onAnimationComplete as its finish callback, so the script only moves on
 * after the window reports that its animation is done.
 */
using UnityEngine;

public class SitcomScreen : SitcomSystem.Action
{
	public SitcomScreen() : base()
	{
	}
	public override void runAction()
	{
		// The ACT string picks the effect. An unrecognised value opens nothing and never calls
		// runNextAction, so this branch of the script stops here.
		switch (this.action)
		{
			case "mask":
				this.mask();
				break;
			case "fade":
				this.fade();
				break;
			case "dye":
				this.dye();
				break;
			case "tip":
				this.tip();
				break;
		}
	}
	
	private void mask()
	{
		// All four effects load the same window and differ only in the load callback, which is
		// where PARAM is parsed.
		WindowManager.Instance.showWindow("SitcomMaskWindow", true, "CT1", this.onMaskWindowLoadFinish, null, false);
	}
	
	private void fade()
	{
		WindowManager.Instance.showWindow("SitcomMaskWindow", true, "CT1", this.onFadeWindowLoadFinish, null, false);
	}
	
	private void tip()
	{
		WindowManager.Instance.showWindow("SitcomMaskWindow", true, "CT1", this.onTipWindowLoadFinish, null, false);
	}
	
	private void dye()
	{
		WindowManager.Instance.showWindow("SitcomMaskWindow", true, "CT1", this.onDyeWindowLoadFinish, null, false);
	}
	
	private void onMaskWindowLoadFinish(Window window)
	{
	    SitcomMaskWindow sitcomMaskWindow = window as SitcomMaskWindow;
	    // PARAM must be a JSON object with "type", "amount" and "duration". For example,
	    // {"type":"lr","amount":0.5,"duration":1} shows an LR mask with amount 0.5 over 1.
	    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
	    string type = jObject["type"].ToString();
	    float amount = jObject["amount"].ToObject<float>();
	    float  duration = jObject["duration"].ToObject<float>();
	    // A type outside these seven letters makes no showMask call, so onAnimationComplete never
	    // fires and the chain does not continue.
	    switch (type)
	    {
	        case "l":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.L, amount, duration, onAnimationComplete);
	            break;
	        case "r":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.R, amount, duration, onAnimationComplete);
	            break;
	        case "t":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.T, amount, duration, onAnimationComplete);
	            break;
	        case "b":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.B, amount, duration, onAnimationComplete);
	            break;
	        case "c":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.C, amount, duration, onAnimationComplete);
	            break;
	        case "lr":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.LR, amount, duration, onAnimationComplete);
	            break;
	        case "tb":
	            sitcomMaskWindow.showMask(SitcomMaskWindow.MaskType.TB, amount, duration, onAnimationComplete);
	            break;
	    }
	}
	
	private void onFadeWindowLoadFinish(Window window)
	{
	    SitcomMaskWindow sitcomMaskWindow = window as SitcomMaskWindow;
	    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
	    float duration = jObject["duration"].ToObject<float>();
	    // With an "ac" key, the named curve from ACManager drives the fade; otherwise the boolean
	    // "fade" key is passed instead. "duration" is required in both cases.
	    if (jObject.Property("ac") != null)
	    {
	        string ac = jObject["ac"].ToString();
	        sitcomMaskWindow.fade(ACManager.Instance.ac(ac), duration, onAnimationComplete);
	    }
	    else
	    {
	        bool fade = jObject["fade"].ToObject<bool>();
	        sitcomMaskWindow.fade(fade, duration, onAnimationComplete);
	    }
	}
	
	private void onTipWindowLoadFinish(Window window)
	{
	    SitcomMaskWindow sitcomMaskWindow = window as SitcomMaskWindow;
	    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
	    // Without a "tip" key, the window gets empty text and a zero position and width, but still
	    // receives the callback, so the script continues.
	    if (jObject.Property("tip") == null)
	    {
	        sitcomMaskWindow.showTip(string.Empty, 0, 0, 0, this.onAnimationComplete);
	        return;
	    }
	    // "tip" is a numeric id turned into display text by GHelper.id2Str; once it is present, x,
	    // y and w are required too.
	    int tip = jObject["tip"].ToObject<int>();
	    float x = jObject["x"].ToObject<float>();
	    float y = jObject["y"].ToObject<float>();
	    float w = jObject["w"].ToObject<float>();
	    sitcomMaskWindow.showTip(GHelper.id2Str(tip), x, y, w, onAnimationComplete);
	}
	
	private void onDyeWindowLoadFinish(Window window)
	{
        SitcomMaskWindow sitcomMaskWindow = window as SitcomMaskWindow;
        Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(this.param) as Newtonsoft.Json.Linq.JObject;
        // The "duration" key is what dye receives in its delay position.
        float delay = jObject["duration"].ToObject<float>();
        string ac = jObject["ac"].ToString();
        float[] cs = GHelper.toFloatArray(jObject["color"].ToString());
        // Only the first three parsed values are used, as red, green and blue; Unity's
        // three-argument Color sets alpha to 1.
        Color color = new Color(cs[0], cs[1], cs[2]);
        sitcomMaskWindow.dye(color, ACManager.Instance.ac(ac), delay, onAnimationComplete);
	}
	
	private void onAnimationComplete()
	{
	    // Hands control back to the script, where this action's END, INTERACTIVE and NEXTID
	    // attributes decide what runs next.
	    runNextAction();
	}
}
