/*
 * Holds the chat window's scene references: channel tags and grids, the simple chat strip, horn
 * input, private chat, face table and voice-talk controls.
 */
using UnityEngine;

public class ChatAccessor : UIAccessorBase {

	public UIPanel m_panel;

    public GameObject m_bigChatRoot;

    public UITags m_tags;

    /// <summary>
    /// Roots of the channel tag buttons, one per channel.
    /// </summary>
    public Transform m_privateTagRoot;
    public Transform m_systemTagRoot;
    public Transform m_teamTagRoot;
    public Transform m_unionTagRoot;
    public Transform m_worldTagRoot;

    public Transform m_RightRoot;

    public Transform m_child_horn;

    public UIInput m_input;
    /// <summary>
    /// One message grid per channel.
    /// </summary>
    public ChatGrid m_worldGrid;
    public ChatGrid m_unionGrid;
    public ChatGrid m_teamGrid;
    public ChatGrid m_systemGrid;

    /// <summary>
    /// Compact chat strip shown outside the full window, with its own panel and world label.
    /// </summary>
    public UIPanel m_simplePanel;
    public Transform m_simpleWorldRoot;
    public UILabel m_simpleWorldlabel;
    
    public Transform m_simpleChat;

    public UISprite m_privateChatTip;

    //right page
    public UISprite[] m_FunctionSprites;
    public Transform[] m_FunctionRoots;
    public Transform m_FunctionRoot;

    public ChatGrid m_speedyGrid;

    /// <summary>
    /// Horn message input and count label.
    /// </summary>
    public Transform m_hornRoot;
    public UIInput m_hornInput;
    public UILabel m_hornCountLabel;

    public UITableEX m_equipEX;
    public Transform m_equipShowRoot;

    public Transform m_PrivateChatDetailRoot;
    public UITableEX m_PrivateChatEX;
    public Transform m_PrivateChatRoot;
    public UILabel m_PrivateTitleLabel;

    public UISprite privateChatTip;

    public UIAnchor[] m_anchors;

    public Transform m_simpleChatBG;
    public UIPanel m_sipleChatBGPanel;

    public UIButton[] m_changeBtns;

    public UILabel m_btn_hornCountLabel;
    public Transform m_btn_hornCountRoot;

    /// <summary>
    /// Voice talk button, microphone tip and recording progress.
    /// </summary>
    public GameObject m_talkButton;
    public Transform m_micTipRoot;
    public UISlider m_talkingSlider;
    public UILabel m_talkingTimeCount;
    

    //表情
    public UITableEX m_faceEX;
    public Transform m_faceRoot;

    public Transform m_functionUpBlock;
    /// <summary>
    /// Panels and sprite referenced together for alpha.
    /// </summary>
    public UIPanel[] alphaPanels;
    public UISprite alphaSprite;
    public GameObject FansBtn;
}
