/*
 * Inspector references for a wing preview view's labels and model root.
 */
using UnityEngine;

public class WingPreviewAccessor:UIAccessorBase
{
	public UILabel LeftPropertyLabel;
	public UILabel RihgtPropertyLabel;
	public UILabel CountDownLabel;
	public UILabel TitleLabel;
	public UIModleView ModelRoot;
	
}
