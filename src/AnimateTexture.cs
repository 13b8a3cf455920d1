/*
 * Shows one cell of a sprite-sheet texture at a time, picking the cell from elapsed time and
 * writing the material's main texture offset and scale.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimateTexture : MonoBehaviour
{
	public int colCount;
	public int rowCount;
	public int rowNumber;
	public int colNumber;
	public int totalCells;
	public int fps;
	public Vector2 offset;
	
	public AnimateTexture ()
	{
		colCount = 4;
		rowCount = 4;
		totalCells = 4;
		fps = 10;
	}
	
	virtual public void Update ()
	{
		SetSpriteAnimation(colCount,rowCount,rowNumber,colNumber,totalCells,fps);
	}
	
	virtual public void SetSpriteAnimation (int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{
		int index = (int)(Time.time * fps);
		index = index % totalCells;

		Vector2 size = new Vector2 (1.0f / colCount, 1.0f / rowCount);

		var uIndex = index % colCount;
		var vIndex = index / colCount;

		// V counts up from the bottom, so rows run down from the top; with 4 rows, cell 1 and
		// rowNumber 0 give offset (0.25, 0.75).
		offset = new Vector2((uIndex+colNumber) * size.x, 1.0f - size.y - (vIndex+rowNumber) * size.y);

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
