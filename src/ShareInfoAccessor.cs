/*
 * Declares the labels, buttons, panels and background sprite of a share-info view with a separate
 * rating section, and holds no logic.
 */
using UnityEngine;

public class ShareInfoAccessor : UIAccessorBase
{
	public UILabel m_ShareInfo;
	public UILabel m_EvaluationInfo;

	public UIButton m_Ok;
	public UIButton m_Cancel;

	public UISprite BGShow;
	//for evaluation
	public UIButton m_EvaluationBtn;
	public UIButton m_EvaluationCancel;

	public GameObject m_ShareInfoTrans;
	public GameObject m_EvaluationTrans;

	public UIPanel  TextRunPanel;
}
