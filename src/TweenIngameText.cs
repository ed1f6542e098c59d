/*
 * Shows a banner: it sets the text and color, plays the particles, then scales from 0 to 1 in 0.6
 * s, holds 1.6 s and shrinks in 0.6 s, about 2.8 s in all.
 */
using UnityEngine;

public class TweenIngameText : MonoBehaviour {

	/// <summary>
	/// Set in Start, so DisplayText needs an instance to have started first.
	/// </summary>
	public static Transform textTrans;
	
	
	void Start () {
		Go.defaultUpdateType = UpdateType.FixedUpdate;
		textTrans = transform;
		
	}
	
	public static void DisplayText(string txt, Color clr) {
		
		InGame.textParticles.Play();
		InGame.myText.Text = txt;
		InGame.myText.SetColor(clr);
		
		textTrans.localScale = new Vector3(0,0,0);
		
		TweenConfig _tcScale = new TweenConfig().scale( 1f, false ).setEaseType( EaseType.EaseOutCubic ); 
		TweenConfig _tcScale2 = new TweenConfig().scale( 0f, false ).setEaseType( EaseType.EaseInCubic ); 
		Tween _t = new Tween( textTrans, 0.6f, _tcScale );
		Tween _t2 = new Tween( textTrans, 0.6f, _tcScale2 );
		TweenChain _tc = new TweenChain ();
		_tc.append (_t).appendDelay (1.6f).append (_t2);
		
		_tc.play();

	}
	
}
