/*
 * Animates one bonus trail particle: StartEffect puts it at a start point and arms an optional
 * delay, and UpdateEffect must then be called once per frame by its owner, since this class has no
 * Update of its own. The particle flies at a random heading until it passes a random x turn line.
 * From then on its heading eases toward a fixed target point. It stops when it reaches the target
 * or leaves the bounds, and RemoveFromScreen then parks it at -1000, -1000 after 0.3 s.
 */
using UnityEngine;

public class BonusParticle : MonoBehaviour
{
	public TrailRenderer trailRenderer;
	public bool isBonusEffect;
	
	private bool _isDelay;
	
	private float _bonusAngle;
	private float _deltaAngle;
	private float _bonusSpeed;
	
	private Vector3 _bonusEffectVector = new Vector3();
	private Vector3 _bonusEffectTargetVector = new Vector3();
	private bool _isBonusEffectModeReturn;
	private int _limitTurnLine;
	
	public void StartEffect( float startX_p, float startY_p, float delayTime_p )
	{
		// A reused particle drops the pending park of its last effect.
		CancelInvoke( "RemoveFromScreen" );
		// A zero trail time keeps the jump to the start point from drawing a streak; UpdateEffect
		// sets it back to 0.2 once the particle moves.
		trailRenderer.time = 0;
		_bonusEffectVector.x = startX_p;
		_bonusEffectVector.y = startY_p;
		_bonusEffectVector.z = gameObject.transform.localPosition.z;
		gameObject.transform.localPosition = _bonusEffectVector;

		_bonusEffectTargetVector.x = 150;
		_bonusEffectTargetVector.y = 670;
		_bonusEffectTargetVector.z = _bonusEffectVector.z;
		isBonusEffect = true;
		
		// The integer Random.Range excludes its upper bound, so speed is 900 to 1000, the start
		// angle is 0 to 29 degrees and the turn line is x 300 to 399.
		_bonusSpeed = Random.Range( 900, 1001 );
		_bonusAngle = Random.Range( 0, 30 );
		_isBonusEffectModeReturn = false;
		_limitTurnLine = Random.Range( 300, 400 );
		
		// The flag blocks UpdateEffect until EndDelay runs; a delay of zero or less clears it at
		// once.
		_isDelay = true;
		if( delayTime_p <= 0 )
		{
			EndDelay();
		}
		else
		{
			Invoke( "EndDelay", delayTime_p );
		}
	}
	private void EndDelay()
	{
		_isDelay = false;
	}
	public void UpdateEffect()
	{
		if( isBonusEffect && !_isDelay )
		{
			if( trailRenderer.time == 0 )
				trailRenderer.time = 0.2f;
			
			if( _bonusEffectVector.x > _limitTurnLine )
			{
				_isBonusEffectModeReturn = true;
			}
			
			if( _isBonusEffectModeReturn )	// Move to Bonus Icon
			{
				float targetAngle = (Mathf.Atan2( _bonusEffectTargetVector.y - _bonusEffectVector.y, _bonusEffectTargetVector.x - _bonusEffectVector.x ) * 180 / Mathf.PI);
				float deltaAngle = targetAngle - _bonusAngle;
				
				// Unwraps the target so the turn takes the short way: with heading 170 and target
				// -170, delta is -340, the target becomes 190 and the heading moves 30% of 20, to
				// 176.
				if( Mathf.Abs(deltaAngle) >= 180 )
				{
					if( deltaAngle < 0 )
					{
						targetAngle += 360;
					}
					else if( deltaAngle > 0 )
					{
						targetAngle -= 360;
					}
				}
				
				_bonusAngle += (targetAngle - _bonusAngle) * 0.3f;
			}
			
			// The heading is cut to a whole degree, toward zero, before the lookup.
			float deltaX = MathDatas.Cos( (int) _bonusAngle ) * _bonusSpeed;
			float deltaY = MathDatas.Sin( (int) _bonusAngle ) * _bonusSpeed;
			
			_bonusEffectVector.x += deltaX*Time.deltaTime;
			_bonusEffectVector.y += deltaY*Time.deltaTime;
			
			gameObject.transform.localPosition = _bonusEffectVector;
			
			// Speed grows by 100 per call, whatever the frame time, so the later part of the
			// flight speeds up.
			_bonusSpeed += 100;
			// Arrival is tested against the length of the next step, so the particle snaps to the
			// target instead of stepping past it.
			if( _isBonusEffectModeReturn && Vector3.Distance( _bonusEffectTargetVector, _bonusEffectVector ) < (_bonusSpeed*Time.deltaTime) )
			{
				gameObject.transform.localPosition = _bonusEffectTargetVector;
				Invoke( "RemoveFromScreen", 0.3f );
				isBonusEffect = false;
			}
			else if( _bonusEffectVector.x < -150 || _bonusEffectVector.x > 1127 || _bonusEffectVector.y < -100 || _bonusEffectVector.y > 760 )
			{
				gameObject.transform.localPosition = _bonusEffectTargetVector;
				Invoke( "RemoveFromScreen", 0.3f );
				isBonusEffect = false;
			}
		}
	}
	
	private void RemoveFromScreen()
	{
		trailRenderer.time = 0;
		_bonusEffectVector.x = -1000;
		_bonusEffectVector.y = -1000;
		gameObject.transform.localPosition = _bonusEffectVector;
	}
}
