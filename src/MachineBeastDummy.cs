/*
 * Colours and textures the body parts of a skinned model, working on material slot 1 of each
 * renderer in mesh_renderer. InitMaterial runs once: it sets the texture and base colour chosen by
 * an index, remembers each part's current colour and turns the finished parts white.
 * ShowProduceBody whitens the parts up to a given index and starts a colour pulse on the next
 * part. UpdateMaterial chooses the texture and colour again from SociatyManager data. InitMaterial
 * must run first because it creates original_color.
 */
using UnityEngine;
using System.Collections;

public class MachineBeastDummy : MonoBehaviour
{
	public SkinnedMeshRenderer[] mesh_renderer=null;

	public Texture[] texture;

    [SerializeField]
    Color[] colors = { new Color(217 / 255.0f, 1, 82 / 255.0f, 1) };
    public float trans_time = 2f;

    public float speed = 0.03f;

	private bool changed=false;
	private Color[] original_color;
    Color begin_color = new Color();
	private static Color normal_color=new Color(1,1,1,1);

	void Start(){
	}

	void Update(){
	}

	/// <summary>
	/// The changed flag makes every later call return at once; color_index must be valid for both
	/// colors and texture.
	/// </summary>
	public void InitMaterial(int color_index,int current_body_index){
		if(changed){
			return;
		}
		changed=true;
		if(original_color==null){
			original_color=new Color[mesh_renderer.Length];
            begin_color = colors[color_index];
		}
		for(int i=0;i<mesh_renderer.Length;i++){
			mesh_renderer[i].materials[1].mainTexture=texture[color_index];
			original_color[i]=mesh_renderer[i].materials[1].color;
		}
		for(int i=0;i<=current_body_index;i++){
			mesh_renderer[i].materials[1].color=normal_color;
		}
	}

	public void UpdateMaterial()
	{
		int size = ElviTix.Sociaty.SociatyManager.Instance.myInfo.god_beats.size;
		int current_index = ElviTix.Sociaty.SociatyManager.Instance.myInfo.god_beats.god_type;

        begin_color = colors[current_index];
		
		for(int i=0;i<mesh_renderer.Length;i++){
			mesh_renderer[i].materials[1].mainTexture=texture[current_index];
			original_color[i]=mesh_renderer[i].materials[1].color;
		}
		return;
	}
	
	public void ShowProduceBody(int current_body_index){
		// The coroutine is started by name so it can be stopped by name here, which keeps only one
		// part pulsing at a time.
		StopCoroutine("FadeBodyMaterialAlpha");
		// An index of -1 whitens nothing and pulses part 0; on the last part no pulse is started.
		if(current_body_index>=0){
			for(int i=0;i<=current_body_index;i++){
				mesh_renderer[i].materials[1].color=normal_color;
			}
		}
		if(current_body_index+1<mesh_renderer.Length){
			StartCoroutine("FadeBodyMaterialAlpha",current_body_index+1);
		}
	}
	
    //渐变某个部位的纹理
	IEnumerator UpdateBodyMaterial(int index){
		// Fades the part's alpha from 0 to 1 over trans_time seconds, e.g. halfway (1 s of 2)
		// alpha is 0.5, then pins it at 1.
		Color tmp_color=normal_color;
		float current_time=0;
		while(current_time < trans_time){
			tmp_color.a=current_time/trans_time;
			mesh_renderer[index].materials[1].color=tmp_color;
			current_time+=Time.deltaTime;
			yield return null;
		}
		tmp_color.a=1f;
		mesh_renderer[index].materials[1].color=tmp_color;
		yield break;
	}

	//update部位颜色
	IEnumerator FadeBodyMaterialAlpha(int index)
	{
		Vector3 a = new Vector3(original_color[index].r, original_color[index].g, original_color[index].b);
		Vector3 b = new Vector3(begin_color.r, begin_color.g, begin_color.b);
        Color c = original_color[index];
        Vector3 next;
        // Moves the RGB toward b by speed per frame and swaps a and b on arrival, so the colour
        // swings between original and begin colour until stopped; at 0.03 a gap of 1.0 takes about
        // 34 frames. Alpha stays the original's.
        while (true)
        {
			next=new Vector3(c.r,c.g,c.b);

            if(Mathf.Abs(Vector3.Distance(next, b)) < 0.000001f)
			{
          		Vector3 tmp = b;
				b = a;
				a = tmp;
			}

            next = Vector3.MoveTowards(next, b, speed);
            c.r = next.x;
            c.g = next.y;
            c.b = next.z;
 
            mesh_renderer[index].materials[1].color = c;
            yield return null;
        }
	}
}
