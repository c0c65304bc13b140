/*
 * Plays a square sprite-sheet animation by moving the material's texture offset by one tile every
 * few updates. It destroys its object once the frame count reaches the number of tiles.
 */
using UnityEngine;

[System.Serializable]
public class classSpriteAnim : MonoBehaviour
{
	public int i;
	public int j;
	public float hitTileX;
	public float hitTileY;
	public float hitOffsetX;
	public float hitOffsetY;
	public float hitFrameNumber;
	public float hitSpriteDimension;
	public float numberOfFrames;
	public int frameDelay;
	
	public Vector3 hitRotation;
	public float hitAngle;
	
	public classSpriteAnim()
	{
		this.i = 1;
		this.j = 1;
	}

	public virtual void Start()
	{
		// A dimension of 4 gives 16 frames and tiles 0.25 wide.
		this.numberOfFrames = this.hitSpriteDimension * this.hitSpriteDimension;
		this.hitTileX = 1f / this.hitSpriteDimension;
		this.hitTileY = 1f / this.hitSpriteDimension;
		GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(this.hitTileX, this.hitTileY));
	}

	public virtual void DestroyObj()
	{
		Object.Destroy(this.gameObject);
	}

	public virtual void Update()
	{
		++this.j;
		// Because j restarts at 1, a frameDelay of 3 advances the frame every 2 updates; a value
		// of 2 or less advances it every update.
		if (this.j >= this.frameDelay)
		{
			this.hitFrameNumber++;
			this.j = 1;
		}
		// Destroy takes effect after this frame, so the offset below is still set.
		if (!(this.hitFrameNumber < this.numberOfFrames))
		{
			this.DestroyObj();
		}
		this.hitOffsetX = this.hitTileX * this.hitFrameNumber;
		// For a dimension of 4, frame 5 gives offsets of 1.25 and 0.25.
		this.hitOffsetY = Mathf.Floor(this.hitOffsetX) * this.hitTileY;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(this.hitOffsetX, this.hitOffsetY));
	}

	public static void Main()
	{
	}
}
