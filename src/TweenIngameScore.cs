/*
 * Pops the score text: it grows to 1.5 in 0.1 s, holds 0.1 s, then shrinks to 1 in 0.1 s.
 */
using UnityEngine;

public class TweenIngameScore : MonoBehaviour {

	void Start () {
		
		Go.defaultUpdateType = UpdateType.FixedUpdate;
	
	}
	
	public static void ScaleEffect (Transform scoreTextTrans) {
		
		// Resetting first keeps repeated calls from compounding the scale.
		scoreTextTrans.localScale = new Vector3(1,1,1);
		
		TweenConfig _tcScale = new TweenConfig().scale( 1.5f, false ).setEaseType( EaseType.EaseOutCubic ); 
		TweenConfig _tcScale2 = new TweenConfig().scale( 1, false ).setEaseType( EaseType.Linear ); 
		Tween _t = new Tween( scoreTextTrans, 0.1f, _tcScale );
		Tween _t2 = new Tween( scoreTextTrans, 0.1f, _tcScale2 );
		TweenChain _tc = new TweenChain ();
		_tc.append (_t).appendDelay (0.1f).append (_t2);
		
		_tc.play();
	}
	
	
}
