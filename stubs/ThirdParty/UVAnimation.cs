// Stand-in for SpriteManager 2's UVAnimation: one animation of a PackedSprite and the frame it shows.
public class UVAnimation
{
	internal int FramesCount;
	internal int Frame;

	public UVAnimation(int framesCount)
	{
		FramesCount = framesCount;
	}

	public int GetCurPosition()
	{
		return Frame;
	}
}
