/*
 * Animates a Sprite2D by stepping its texture rectangle across frames laid out in rows on an
 * atlas. A fractional counter advances by speed per second and wraps at cadersNumber. Start saves
 * the sprite's initial rectangle as frame zero's position.
 */
using UnityEngine;

[RequireComponent(typeof(Sprite2D))]
public class AnimationCaders : MonoBehaviour
{
	public Vector2 texSize = new Vector2(512f,512f);
	
	public int cadersNumber = 1;
	public int cadersPadding = 2;
	
	public int speed = 10;
	
	private Rect firstTexCoords;
	
	private float currFloat = 0;
	
	private Sprite2D spr;
	
	void Start() 
	{
		print("Animation start!");
		spr = gameObject.GetComponent<Sprite2D>();
		if(spr!=null)
		{
			firstTexCoords = spr.TextureCoords;
			print(spr.name);
		}
		else	
		{
			print("no sprite2D!");
		}
	}
	
	void Update()
	{
		if(spr!=null)
		{
			int c = (int)currFloat;
			// Frames per row: with 512 width, 64-pixel sprites and padding 2, (512+2)/(64+2)
			// truncates to 7.
			int sprRow = (int)((texSize.x+cadersPadding)/(spr.Size.x+cadersPadding));
			int sprPV = (int)(Mathf.Floor(c/sprRow));
			int sprPH = c - (sprRow*sprPV);
			float resX = firstTexCoords.x + (sprPH * (spr.Size.x+cadersPadding));
			float resY = firstTexCoords.y + (sprPV * (spr.Size.y+cadersPadding));
			
			float resW = firstTexCoords.width;
			float resH = firstTexCoords.height;
			spr.TextureCoords = new Rect(resX,resY,resW,resH);
			spr.UpdateMesh();
			currFloat+=speed*Time.deltaTime;
			if(currFloat>=cadersNumber)
			{
				currFloat = 0;
			}
		}
	}
	
}
