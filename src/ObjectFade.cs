/*
 * Fades the renderer's alpha between alphaMin and alphaMax over fadeTime, started by a tap or by
 * messageToStart. init runs once and sets the starting alpha. startFade picks the direction from
 * the current alpha. Update_This steps alpha by da, clamps it, and on reaching a bound sends
 * messageFadeFinish or messageRiseFinish and stops.
 */
using UnityEngine;

public class ObjectFade : TouchObject
{
	public string messageToStart;

	public string messageFadeFinish;
	public string messageRiseFinish;

	public float fadeTime = 1;

	public float alphaMax = 1f;
	public float alphaMin;
	bool isOn = true;

	public bool fadeUpFirst;
	public bool oneWay;

	float alpha = -1f;
	float da;

	public bool blockTapAction;

	bool started;

	void Awake()
	{
		init();
	}

	void init()
	{
		if ( !started )
		{
			// alphaMax becomes the material's current alpha when a renderer with a material
			// exists; otherwise getAlpha returns the value just stored, so alphaMax keeps its set
			// value.
			this.alpha = alphaMax;
			this.alphaMax = getAlpha();

			if ( fadeUpFirst )
			{
				this.SetAlpha( alphaMin );
				alpha = alphaMin;
			}
			else
			{
				alpha = alphaMax;
			}

			started = true;
		}
	}

	protected override void Update_This()
	{
		if ( da != 0f && isOn )
		{
			// da is ±1, so alpha moves 1/fadeTime per second; with fadeTime 2 that is 0.5 per
			// second, clamped to the range.
			float a = Mathf.Min( alphaMax, Mathf.Max( alphaMin, this.alpha + da * Time.deltaTime / fadeTime ) );
			alpha = a;
			setAlpha( a );

			if ( da < 0f && a <= alphaMin )
			{
				da = 0f;
				if ( messageFadeFinish != null )
				{
					SendMessage( messageFadeFinish );
				}
				isOn = false;
			}

			if ( da > 0f && a >= alphaMax )
			{
				da = 0f;
				if ( messageRiseFinish != null )
				{
					SendMessage( messageRiseFinish );
				}
				isOn = false;
			}
		}
	}

	public void fadeDown()
	{
		// fadeDown always restarts from alphaMax, jumping up first if the object was partly faded.
		setAlpha( alphaMax );
		alpha = alphaMax;

		if ( !started )
		{
			init();
		}

		if ( alpha > this.alphaMin )
		{
			da = -1;
			isOn = true;
		}
	}

	public void fadeUp()
	{
		if ( !started )
		{
			init();
		}

		if ( alpha < this.alphaMax )
		{
			da = 1;
			isOn = true;
		}
	}

	public void startFade()
	{
		if ( !started )
		{
			init();
		}

		if ( da == 0 )
		{
			// oneWay resets alpha to the starting end, so every trigger fades in the same
			// direction.
			if ( oneWay )
			{
				if ( fadeUpFirst )
				{
					alpha = alphaMin;
				}
				else
				{
					alpha = alphaMax;
				}
			}

			if ( alpha > alphaMin )
			{
				fadeDown();
			}
			else
			{
				fadeUp();
			}
		}
	}

	public void setAlpha( float a )
	{
		if ( !started )
		{
			init();
		}

		alpha = a;
		this.SetAlpha( alpha );
	}

	public float getAlpha()
	{
		if ( GetComponent<Renderer>() != null && GetComponent<Renderer>().material != null )
		{
			return GetComponent<Renderer>().material.color.a;
		}
		return alpha;
	}

	protected override void onTapAction()
	{
		if ( !blockTapAction )
		{
			startFade();
		}
	}

	protected override void CatchMessage( string message )
	{
		if ( message != null && message.Length > 0 )
		{
			if ( message == messageToStart )
			{
				activateOnTap();
			}
		}
	}
}
