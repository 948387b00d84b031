using UnityEngine;

/// <summary>
/// A copy of the ball that is moved ahead by the ball's own movement rules (Ball.MoveBall),
/// to see where a shot ends. Posts, bar and nets are not simulated.
/// </summary>
public class TempBall
{
	//no more fixed steps than this (the ball stops long before)
	private const int maxSteps = 1000;
	
	//where the ball is out of play, as Ball checks it
	private const float goalLine = 7.2349997f;
	private const float touchline = 5.435f;
	
	public Vector2 coords;
	public float speed;
	
	private float angle;
	private float height;
	private float zSpeed;
	
	public TempBall(Vector2 coords, float angle, float speed, float height, float zSpeed)
	{
		this.coords = coords;
		this.angle = angle;
		this.speed = speed;
		this.height = height;
		this.zSpeed = zSpeed;
	}
	
	/// <summary>
	/// Moves the ball until it stops or leaves the pitch over a goal line or touchline
	/// </summary>
	public void CalculateTempBall()
	{
		for(int i = 0; i < maxSteps; i++)
		{
			if(speed <= 0)
				return;
			
			// Tested before the move, so the final coords can lie up to one step past a line.
			if(coords.y > goalLine || coords.y < -goalLine || coords.x > touchline || coords.x < -touchline)
				return;
			
			MoveBall(false, 0);
		}
	}
	
	/// <summary>
	/// Moves the ball until it crosses the line y (the keeper's line), leaving it on that line; or until it stops
	/// </summary>
	public void CalculateTempBall2(float y)
	{
		for(int i = 0; i < maxSteps; i++)
		{
			if(speed <= 0)
				return;
			
			if(MoveBall(true, y))
				return;
		}
	}
	
	/// <summary>
	/// One fixed step of Ball.MoveBall. With checkLine, stops where the ball crosses lineY and returns true.
	/// </summary>
	private bool MoveBall(bool checkLine, float lineY)
	{
		int cycles = IsBallNearAtGoal();
		
		for(int c = 0; c < cycles; c++)
		{
			Vector2 from = coords;
			
			coords.x += Mathf.Cos(Mathf.Deg2Rad * angle) * (speed / cycles);
			coords.y -= Mathf.Sin(Mathf.Deg2Rad * angle) * (speed / cycles);
			
			// Crossing is found by a sign change or zero of (y - lineY) over one sub step, so a
			// ball starting exactly on the line also counts as crossed.
			if(checkLine && (from.y - lineY) * (coords.y - lineY) <= 0)
			{
				//put it on the line
				float t = 0;
				// Guards the division when the sub step has no y movement. Then t stays 0 and the
				// ball is put back at its starting x. Example: from.y 7.0, coords.y 7.4 and lineY
				// 7.2 give t = 0.5.
				if(coords.y != from.y)
					t = (lineY - from.y) / (coords.y - from.y);
				
				coords = new Vector2(from.x + (coords.x - from.x) * t, lineY);
				return true;
			}
			
			// Altitude runs after the line check, so on a crossing, height and zSpeed keep their
			// values from before that sub step.
			BallAltitudeCalculations(cycles);
			
			//If ball is up - do not speed down!
			if(height <= 0)
			{
				// Each sub step moves speed/cycles and loses a tenth of the friction, so ten sub
				// steps lose 10 × 0.00005 = 0.0005, the same as one plain step.
				if(cycles == 1)
					speed -= 0.0005f;
				else
					speed -= 0.00005f;
			}
			
			if(speed < 0)
				speed = 0f;
		}
		
		return false;
	}
	
	/// <summary>
	/// Sub steps per fixed step: 10 near the goals, as Ball.IsBallNearAtGoal
	/// </summary>
	private int IsBallNearAtGoal()
	{
		if(height > 0.5f)
			return 1;
		
		if(coords.x < 0.86f && coords.x > -0.86f)
		{
			if(coords.y > 6.9f && coords.y < 7.5f)
				return 10;
			if(coords.y < -6.9f && coords.y > -7.5f)
				return 10;
		}
		
		return 1;
	}
	
	/// <summary>
	/// Height, zSpeed and bounces, as Ball.BallAltitudeCalculations
	/// </summary>
	private void BallAltitudeCalculations(int j)
	{
		float factor;
		float compensateFactor;
		float zSpeedDecrease;
		
		if(j == 1)
		{
			factor = 0.933f;
			compensateFactor = 1.052f;
			zSpeedDecrease = 0.08f;
		}
		else
		{
			factor = 0.9933f;
			compensateFactor = 1.0052f;
			zSpeedDecrease = 0.008f;
		}
		
		if(zSpeed != 0)
		{
			height += Mathf.Sin(Mathf.Deg2Rad * zSpeed) * zSpeedDecrease;
			
			if(height < 0)
				height = 0f;
		}
		
		if(zSpeed > 0)
		{
			zSpeed *= factor;
			
			if(zSpeed < 4)
				zSpeed = -3.67f;
		}
		
		if(zSpeed < 0)
		{
			if(zSpeed > -3.67)
				zSpeed = -3.67f;
			
			zSpeed *= compensateFactor;
		}
		
		if(zSpeed > 90)
			zSpeed = 90;
		
		if(zSpeed < -90)
			zSpeed = -90;
		
		// A ball in the air with almost no vertical speed is made to fall, so it cannot hover.
		if(height > 0 && zSpeed < 0.1f && zSpeed > -0.1f)
			zSpeed = -4f;
		
		//bounce
		if(height <= 0 && zSpeed < 0)
		{
			// The bounce keeps 63% of the vertical speed. Example: -20 becomes 12.6; a bounce
			// under 4 ends the bouncing.
			zSpeed *= 0.63f;
			height = 0;
			zSpeed = 0f - zSpeed;
			
			if(zSpeed < 4)
				zSpeed = 0f;
			else
				speed -= 0.01f;
		}
	}
}
