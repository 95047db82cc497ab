/*
 * Enable options: DoNothing is 0 and therefore the default value.
 */
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
