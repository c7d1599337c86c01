/*
 * Draws an IMGUI box into an off-screen render texture, then draws that texture full-screen
 * through a material. Start creates the screen-sized texture and binds it to the material's
 * _MainTex. OnGUI places the GUI layout between BeginRenderTextureGUI and EndRenderTextureGUI.
 * Those two methods switch RenderTexture.active only during Repaint events and put the previous
 * target back afterwards. OnGUI then draws the finished texture with Graphics.DrawTexture.
 */
using UnityEngine;

public class TestMenuRend : MonoBehaviour {

	public RenderTexture m_TargetTexture;
	public Material mat;

	private RenderTexture m_PreviousActiveTexture;
	
	// Use this for initialization
	void Start () {
		// The size is read once here, so the texture keeps the screen dimensions from Start; 24 is
		// the depth buffer bit count.
		m_TargetTexture = new RenderTexture(Screen.width, Screen.height, 24);
		mat.SetTexture("_MainTex", m_TargetTexture);
		mat.SetFloat("_VertIntensity", 1f);
		mat.SetFloat("_ColorIntensity", 0f);
	}

	void OnGUI () {

		BeginRenderTextureGUI(m_TargetTexture);
		
		GUILayout.Box("This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!" + 
		              "This box goes on a render texture!\n");
		
		// This must come after the layout call and before the full-screen draw below. That way the
		// box lands in the texture and the screen target is active again when the texture is
		// drawn.
		EndRenderTextureGUI();
		
		// OnGUI also runs for non-drawing events such as Layout, and Graphics.DrawTexture only
		// belongs in the Repaint pass.
		if (Event.current.type.Equals(EventType.Repaint))
		{
			Graphics.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), m_TargetTexture, mat);
		}
	}

	protected void BeginRenderTextureGUI(RenderTexture targetTexture){
		if (Event.current.type == EventType.Repaint){
			// The current target is saved even when targetTexture is null, so EndRenderTextureGUI
			// always puts back whatever was active.
			m_PreviousActiveTexture = RenderTexture.active;
			if (targetTexture != null){
				RenderTexture.active = targetTexture;
				// This clears colour to transparent black but leaves depth alone, so each repaint
				// starts from an empty texture instead of drawing over the last frame's GUI.
				GL.Clear(false, true, new Color(0f, 0f, 0f, 0f));
			}
		}
	}

	protected void EndRenderTextureGUI(){
		if (Event.current.type == EventType.Repaint){
			// This restores the saved target, which relies on BeginRenderTextureGUI having run in
			// the same Repaint event.
			RenderTexture.active = m_PreviousActiveTexture;
		}
	}
}
