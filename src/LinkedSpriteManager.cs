/*
 * Extends SpriteManager so sprites follow their transforms each frame. LateUpdate rebuilds every
 * vertex position, pushes them into the mesh, steps any playing animations, and then uploads only
 * the buffers whose dirty flags are set.
 */
using UnityEngine;

public class LinkedSpriteManager : SpriteManager
{
	Transform t;
	Vector3 pos;
	Sprite s;
	
	void TransformSprites()
	{
		//Rebuild the static sprites
		for(int si = 0; si < activeBlocks.Count; si++)
		{
			((Sprite)activeBlocks[si]).Transform();
		}
		
		//Rebuild the billboards
		if(activeBillboards.Count > 0)
		{
			// Billboard corners are rotated by the main camera's orientation so each quad faces
			// it. For example, corner offset (1,0,0) with an unrotated camera lands at position
			// plus (1,0,0).
			t = Camera.main.transform;
			for(int si = 0; si < activeBillboards.Count; si++)
			{
				s = (Sprite)activeBillboards[si];
				pos = s.clientTransform.position;
				vertices[s.mv1] = pos + t.TransformDirection(s.v1);
				vertices[s.mv2] = pos + t.TransformDirection(s.v2);
				vertices[s.mv3] = pos + t.TransformDirection(s.v3);
				vertices[s.mv4] = pos + t.TransformDirection(s.v4);
			}
		}
	}
	void LateUpdate()
	{
		TransformSprites();
		
		mesh.vertices = vertices;
		
		// Any stepped animation marks UVs dirty, so the UV upload below runs on that frame.
		if(playingAnimations.Count > 0) //Only step if we have animating sprites
		{
			animTimeElapsed = Time.deltaTime; 
			for(i = 0; i < playingAnimations.Count; i++)
			{
				tempSprite = (Sprite)playingAnimations[i];
				if(!tempSprite.StepAnim(animTimeElapsed))
					playingAnimations.Remove(tempSprite);
			}
			uvsChanged = true;
		}
		// A vertex count change uploads UVs, colours and triangles together and clears their
		// flags. It skips the bounds recalculation on that frame.
		if(vertCountChanged)
		{
			mesh.uv = UVs;
			mesh.colors = colors;
			mesh.triangles = triIndices;
			vertCountChanged = false;
			uvsChanged = false;
			colorsChanged = false;
		}
		else
		{
			if(uvsChanged)
			{
				mesh.uv = UVs;
				uvsChanged = false;
			}
			if(colorsChanged)
			{
				colorsChanged = false;
				mesh.colors = colors;
			}
			if(updateBounds || autoUpdateBounds) 
			{
				mesh.RecalculateBounds();
				updateBounds = false;
			}
		}
	}
}
