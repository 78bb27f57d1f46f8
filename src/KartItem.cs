/*
 * Road pickups built on one abstract base: a per-frame UpdateDelta runs the hidden-time countdown
 * and the rectangle overlap test, and each subclass decides what a touch does. Every subclass here
 * sets five seconds of cooldown and sends one objCmd with an amount to the player through
 * RunCommand, and most also hide their model. Callers construct an item at its ground position,
 * call ItemInitialize once to clone and place the model under a parent, drive UpdateDelta every
 * frame, and call ItemFinalize to destroy the clone. RumCmd lets outside code change an item's
 * value after creation.
 */
using UnityEngine;

/// <summary>
/// Base of the pickups on the road. The item keeps its place and its contact box on the ground
/// plane; each frame it tests the player's box against it, hands a contact to the subclass, and
/// after the invisible time the subclass sets (a negative count of seconds) brings the item back.
/// </summary>
public abstract class KartItem {

    /// <summary>
    /// Picked by the caller and passed to ItemInitialize; the classes that read it use it to choose
    /// value, model name and height, and the others ignore it.
    /// </summary>
    public enum Type {
        Small,
        Big,
    }

    /// <summary>
    /// Clone made in ItemInitialize and owned by the item; ItemFinalize destroys it, and every
    /// other member that touches it needs ItemInitialize to have run first.
    /// </summary>
    protected GameObject m_pModel;
    /// <summary>
    /// Amount sent to the player on contact by the items that use it; RumCmd can add to it.
    /// </summary>
    protected float m_fValue;
    /// <summary>
    /// Ground point the item was built at; models sit at fixed heights above it, and itemLookCamera
    /// measures the player's distance from it rather than from the model.
    /// </summary>
    protected Vector3 m_position;
    protected Camera m_pCamera;

    protected RoadInfo.WPInfo[] m_pBranch;
    protected int m_nWayPtIndex;
    /// <summary>
    /// Contact box on the ground plane: Rect.x holds world x and Rect.y holds world z.
    /// </summary>
    protected Rect m_rcBounds;
    /// <summary>
    /// Zero means the item is live and tested for contact; a negative value counts up toward zero
    /// in seconds while the item is hidden.
    /// </summary>
    protected float m_fInvisableTime;

    /// <summary>
    /// The contact box is fWidth by fLength, centred on initPos.
    /// </summary>
    public KartItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos, float fWidth, float fLength) {
        m_pBranch = pBranch;
        m_nWayPtIndex = nWayPtIndex;
        m_position = initPos;
        // Example: a 1 by 1 box at x 10, z 20 covers x 9.5 to 10.5 and z 19.5 to 20.5.
        m_rcBounds = new Rect(new Vector2(initPos.x - fWidth * 0.5f, initPos.z - fLength * 0.5f), new Vector2(fWidth, fLength));
    }

    /// <summary>
    /// Called once after construction and before the first UpdateDelta; rot is the road
    /// orientation, which each subclass combines with its own offset.
    /// </summary>
    public abstract void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType);

    public abstract void ItemFinalize();

    /// <summary>
    /// The hidden countdown runs first and skips the contact test; on the frame it reaches zero the
    /// item reappears but is not tested until the next frame. Example: -5 with frames of 0.02 s
    /// takes 250 frames.
    /// </summary>
    public virtual void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player) {
        if (m_fInvisableTime < 0) {
            m_fInvisableTime += fDelta;
            if (m_fInvisableTime >= 0) {
                // Keeps the live state at exactly zero instead of a small positive overshoot.
                m_fInvisableTime = 0;
                onItemVisable();
            }
            return;
        }
        // Strict comparisons, so boxes that only share an edge do not count as touching;
        // playerBounds must use the same x and z layout as m_rcBounds.
        if (playerBounds.x < m_rcBounds.x + m_rcBounds.width && m_rcBounds.x < playerBounds.x + playerBounds.width &&
            playerBounds.y < m_rcBounds.y + m_rcBounds.height && m_rcBounds.y < playerBounds.y + playerBounds.height) {
            // Passed by ref so the subclass sets the hidden time directly; if it left it at zero,
            // the contact would fire again on every frame the boxes overlap.
            onPlayerContact(ref m_fInvisableTime, player);
        }
    }

    protected abstract void onItemVisable();

    protected abstract void onPlayerContact(ref float fInvisableTime, IKartObj player);

    /// <summary>
    /// Does nothing in the base; GoldItem and DiamondItem override it to grow their value.
    /// </summary>
    public virtual void RumCmd(ItemCmd nCmd, ref cmdData dt) {
    }

    /// <summary>
    /// Turns a shown model about Y to face the camera, for items within 60 m of the player.
    /// </summary>
    protected void itemLookCamera(IKartObj player, GameObject pMod, Camera pCamera, Quaternion rotAdd) {
        // Hidden models are skipped, so an item waiting out its hidden time keeps its last
        // rotation.
        if (pCamera == null || !pMod.activeSelf)
            return;
        Quaternion q;
        Vector3 playerPos;
        player.GetRealTransform(out q, out playerPos);
        // Beyond 60 m the model keeps whatever rotation it last had.
        if ((playerPos - m_position).magnitude > 60.0f)
            return;
        Vector3 dir = pCamera.transform.position - pMod.transform.position;
        // Zeroing the height keeps the turn about the vertical axis, so the model does not tilt
        // toward a camera above it.
        dir.y = 0;
        // Guards against a camera directly above or at the model, where the flattened direction is
        // near zero and gives no usable facing.
        if (dir.magnitude < 0.001f)
            return;
        // rotAdd is applied after the facing turn, the same offset ItemInitialize used, so each
        // model keeps its own base orientation relative to the camera.
        pMod.transform.rotation = Quaternion.LookRotation(dir) * rotAdd;
    }
}


/// <summary>
/// Coin pickup with a 1 by 1 box; contact hides the coin and sends Cmd_IncCoin with its value.
/// </summary>
public class GoldItem : KartItem {

    public GoldItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos)
        : base(pBranch, nWayPtIndex, ref initPos, 1.0f, 1.0f) {

    }

    private static Quaternion g_rotAdd;

    static GoldItem() {
        // Each item class has its own g_rotAdd, so one class's static constructor does not turn
        // the items of another.
        g_rotAdd = Quaternion.Euler(0, 90, 0);
        
    }

    public override void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType)
    {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        if (KartItem.Type.Big == nType) {
            //大面值
            m_fValue = 3.0f;
            m_pModel.name = "BigCoin";
            m_pModel.transform.position = m_position + new Vector3(0, 0.75f, 0);
        } else {
            m_fValue = 1.0f;
            m_pModel.name = "SmallCoin";
            m_pModel.transform.position = m_position + new Vector3(0, 0.6f, 0);
        }
        m_fValue = 1.0f;
        // The road orientation is combined with a 90 degree turn about Y.
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        // Setting Transform.parent keeps the world position and rotation just assigned.
        m_pModel.transform.parent = pParent.transform;

        // Shrinks the clone to 85% of the template's scale; RumCmd later compares this scale with
        // 1.1.
        m_pModel.transform.localScale = m_pModel.transform.localScale * 0.85f;
       
    }

    public override void ItemFinalize() {
        GameObject.Destroy(m_pModel);
    }

    public override void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player)
    {
        // Base runs first, so on the frame a contact hides the model the camera turn is skipped.
        base.UpdateDelta(fDelta, ref playerBounds, player);
        itemLookCamera(player, m_pModel, m_pCamera,g_rotAdd);
    }

    protected override void onItemVisable()  {
        m_pModel.SetActive(true);
     }

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player)
    {
        // Five seconds hidden; the base counts this back to zero and then calls onItemVisable.
        fInvisableTime = -5.0f;
        m_pModel.SetActive(false);
        // A struct local must have every field assigned before it is passed by ref, which is why
        // f1 and pAny are both set.
        cmdData dt ;
        dt.f1 = m_fValue;
        dt.pAny = null;

        player.RunCommand(objCmd.Cmd_IncCoin, ref dt);
    }

    /// <summary>
    /// Each CoinAddValue call adds dt.f1 to the value; while the model's y scale is under 1.1 it
    /// also grows by 5% per unit of the new value and rises by the same amount in metres. Example:
    /// value 1 plus 1 gives 2, so the scale is multiplied by 1.1 and the model rises 0.1.
    /// </summary>
    public override void RumCmd(ItemCmd nCmd, ref cmdData dt)
    {
        if (nCmd == ItemCmd.CoinAddValue)
        {
            m_fValue += dt.f1;
            Vector3 scl = m_pModel.transform.localScale;
            // The check uses the scale before growing, so the last step can take y past 1.1; after
            // that only the value changes.
            if (scl.y < 1.1f)
            {
                m_pModel.transform.localScale = m_pModel.transform.localScale * (1.0f + m_fValue * 0.05f);

                Vector3 pos = m_pModel.transform.position;
                pos.y += (m_fValue * 0.05f);
                m_pModel.transform.position = pos;
            }
        }
    }
}

/// <summary>
/// Nitro pickup whose contact hides the model and sends Cmd_SuperNitro with its value.
/// </summary>
public class NitroItem2 : KartItem {
	
	public NitroItem2(RoadInfo.WPInfo[] pBranch, int nWayPtIndex,ref Vector3 initPos)
		:base(pBranch,nWayPtIndex,ref initPos,1.0f,1.0f){
    }
	
	private static Quaternion g_rotAdd;

	static NitroItem2()
    {
        // Adds a -60 degree tilt about X to the 90 degree turn about Y.
        g_rotAdd = Quaternion.Euler(-60,90, 0);
	}
	
	public override void ItemInitialize(ref Quaternion rot,GameObject pMod,GameObject pParent,KartItem.Type nType)
    {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
		if( KartItem.Type.Big == nType ){
			//大面值
			m_fValue = 5.0f;
			m_pModel.name = "BigNitro2";
			m_pModel.transform.position = m_position + new Vector3(0,1.75f,0);
		}else{
			m_fValue = 10.0f;
			m_pModel.name = "SmallNitro2";
			m_pModel.transform.position = m_position + new Vector3(0,1.5f,0);
		}
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }
	
	public override void ItemFinalize()
    {
        GameObject.Destroy(m_pModel);
    }
	
	public override void UpdateDelta(float fDelta,ref Rect playerBounds,IKartObj player)
	{
		base.UpdateDelta(fDelta,ref playerBounds,player);
		itemLookCamera(player,m_pModel,m_pCamera,g_rotAdd);
	}
	
	protected override void onItemVisable()
	{
		m_pModel.SetActive(true);
	}

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player) { 
		fInvisableTime = -5.0f;
		m_pModel.SetActive(false);
        cmdData dt = new cmdData(m_fValue);

        player.RunCommand(objCmd.Cmd_SuperNitro, ref dt);
	}
}

// 额外加分（分数奖励）
public class BonusPointItem : KartItem {

    public BonusPointItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos)
        : base(pBranch, nWayPtIndex, ref initPos, 1.0f, 1.0f) {
    }

    private static Quaternion g_rotAdd;

    static BonusPointItem() {
        // A zero offset, so the model keeps the road rotation and, near the player, faces the
        // camera directly.
        g_rotAdd = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// nType is not read; every bonus point item is named and placed the same way.
    /// </summary>
    public override void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType) {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        m_pModel.name = "bonuspoint";
        m_pModel.transform.position = m_position + new Vector3(0, 1.0f, 0);
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }

    public override void ItemFinalize() {
        GameObject.Destroy(m_pModel);
    }

    public override void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player) {
        base.UpdateDelta(fDelta, ref playerBounds, player);
        itemLookCamera(player, m_pModel, m_pCamera, g_rotAdd);
    }

    protected override void onItemVisable() {
        m_pModel.SetActive(true);
    }

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player) {
        fInvisableTime = -5.0f;
        m_pModel.SetActive(false);
        // Sends a fixed 2000 with Cmd_BonusPoint, whatever nType was.
        cmdData dt = new cmdData(2000.0f);

        player.RunCommand(objCmd.Cmd_BonusPoint, ref dt);
    }
}

// 额外加时（外挂道具延长外挂道具时间）
public class BonusTimeItem : KartItem {

    public BonusTimeItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos)
        : base(pBranch, nWayPtIndex, ref initPos, 1.0f, 1.0f) {
    }

    private static Quaternion g_rotAdd;

    static BonusTimeItem() {
        g_rotAdd = Quaternion.Euler(0, 0, 0);
    }

    public override void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType) {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        m_pModel.name = "bonuspoint";
        m_pModel.transform.position = m_position + new Vector3(0, 1.0f, 0);
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }

    public override void ItemFinalize() {
        GameObject.Destroy(m_pModel);
    }

    public override void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player) {
        base.UpdateDelta(fDelta, ref playerBounds, player);
        itemLookCamera(player, m_pModel, m_pCamera, g_rotAdd);
    }

    protected override void onItemVisable() {
        m_pModel.SetActive(true);
    }

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player) {
        fInvisableTime = -5.0f;
        m_pModel.SetActive(false);
        // Sends a fixed 3 with Cmd_BonusTime.
        cmdData dt = new cmdData(3.0f);

        player.RunCommand(objCmd.Cmd_BonusTime, ref dt);
    }
}

// 去除目标道具物理外挂（尾部连接的道具特效按照时间的延续继续）
public class GhostNitroItem : KartItem {

    public GhostNitroItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos)
        : base(pBranch, nWayPtIndex, ref initPos, 1.0f, 1.0f) {
    }

    private static Quaternion g_rotAdd;

    static GhostNitroItem() {
        g_rotAdd = Quaternion.Euler(0, 0, 0);
    }

    public override void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType) {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        m_pModel.name = "ghostnitro";
        m_pModel.transform.position = m_position + new Vector3(0, 1.0f, 0);
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }

    public override void ItemFinalize() {
        GameObject.Destroy(m_pModel);
    }

    public override void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player) {
        base.UpdateDelta(fDelta, ref playerBounds, player);
        itemLookCamera(player, m_pModel, m_pCamera, g_rotAdd);
    }

    protected override void onItemVisable() {
        m_pModel.SetActive(true);
    }

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player) {
        fInvisableTime = -5.0f;
        m_pModel.SetActive(false);
        // Sends a fixed 5 with Cmd_SuperNitro, the same command NitroItem2 sends with its own
        // value.
        cmdData dt = new cmdData(5.0f);

        player.RunCommand(objCmd.Cmd_SuperNitro, ref dt);
    }
}

public class NitroItem : KartItem {
	
	public NitroItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex,ref Vector3 initPos)
		:base(pBranch,nWayPtIndex,ref initPos,1.0f,1.0f){
	}
	
	private static Quaternion g_rotAdd;

	static NitroItem()
    {
        g_rotAdd = Quaternion.Euler(-60,90, 0);
	}
	
	public override void ItemInitialize(ref Quaternion rot,GameObject pMod,GameObject pParent,KartItem.Type nType)
    {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
		// Big sets 0.2 and Small 0.1, the amount sent with Cmd_IncNitro on contact.
		if( KartItem.Type.Big == nType ){
			//大面值
			m_fValue = 0.2f;
			m_pModel.name = "BigNitro";
			m_pModel.transform.position = m_position + new Vector3(0,1.75f,0);
		}else{
			m_fValue = 0.1f;
			m_pModel.name = "SmallNitro";
			m_pModel.transform.position = m_position + new Vector3(0,1.5f,0);
		}
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }
	
	public override void ItemFinalize()
    {
        GameObject.Destroy(m_pModel);
    }
	
	public override void UpdateDelta(float fDelta,ref Rect playerBounds,IKartObj player)
	{
		base.UpdateDelta(fDelta,ref playerBounds,player);
		itemLookCamera(player,m_pModel,m_pCamera,g_rotAdd);
	}
	
	protected override void onItemVisable()
	{
		m_pModel.SetActive(true);
	}
	
	protected override void onPlayerContact(ref float fInvisableTime,IKartObj player) {
		fInvisableTime = -5.0f;
		m_pModel.SetActive(false);
        cmdData dt = new cmdData(m_fValue);

        player.RunCommand(objCmd.Cmd_IncNitro,ref dt);
	}
}

/// <summary>
/// Speed board on the road surface with a 1.5 wide by 2 long box; it has no camera turn and is
/// never hidden, so it stays visible while its five-second cooldown runs.
/// </summary>
public class AcceleratorItem : KartItem {
	
	public AcceleratorItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex,ref Vector3 initPos)
		:base(pBranch,nWayPtIndex,ref initPos,1.5f,2){}
	
	public override void ItemInitialize(ref Quaternion rot,GameObject pMod,GameObject pParent,KartItem.Type nType)
    {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        m_pModel.name = "SpeedBord";
        // Placed 0.4 below the ground point, unlike the pickups that float above it.
        m_pModel.transform.position = m_position + new Vector3(0, -0.4f, 0);
        m_pModel.transform.rotation = rot*Quaternion.Euler(90,90, 0);
        // An absolute scale replaces the template's; the negative z mirrors the model along its
        // local z axis.
        m_pModel.transform.localScale = new Vector3(5,5,-5);
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;
    }
	
	public override void ItemFinalize()
    {
        GameObject.Destroy(m_pModel);
    }
	
	/// <summary>
	/// Empty because contact never hides the board.
	/// </summary>
	protected override void onItemVisable()
	{
	}
	
	protected override void onPlayerContact(ref float fInvisableTime,IKartObj player){
		fInvisableTime = -5.0f;
        // Sends a fixed 0.2 with Cmd_IncAccelerator on each touch after the cooldown.
        cmdData dt = new cmdData(0.2f);

        player.RunCommand(objCmd.Cmd_IncAccelerator, ref dt);
	}
}
public class DiamondItem : KartItem {

    public DiamondItem(RoadInfo.WPInfo[] pBranch, int nWayPtIndex, ref Vector3 initPos)
        : base(pBranch, nWayPtIndex, ref initPos, 1.0f, 1.0f) {
    }

    private static Quaternion g_rotAdd;

    static DiamondItem() {
        g_rotAdd = Quaternion.Euler(0, 90, 0);
    }

    public override void ItemInitialize(ref Quaternion rot, GameObject pMod, GameObject pParent, KartItem.Type nType) {
        m_pModel = (GameObject)UnityEngine.Object.Instantiate(pMod);
        // Big starts at 1 and Small at 0; a value below 0.1 keeps the diamond hidden and gives
        // nothing on contact.
        if (KartItem.Type.Big == nType) {
            //大面值
            m_fValue = 1f;
            m_pModel.name = "DiamondItem";
            m_pModel.transform.position = m_position + new Vector3(0, 0.75f, 0);
        } else {
            m_fValue = 0f;
            m_pModel.name = "DiamondItem";
            m_pModel.transform.position = m_position + new Vector3(0, 0.6f, 0);
        }
        m_pModel.transform.rotation = rot * g_rotAdd;
        m_pCamera = Camera.main;
        m_pModel.transform.parent = pParent.transform;

        m_pModel.transform.localScale = m_pModel.transform.localScale * 0.85f;

    }

    public override void ItemFinalize() {
        GameObject.Destroy(m_pModel);
    }

    public override void UpdateDelta(float fDelta, ref Rect playerBounds, IKartObj player) {
        base.UpdateDelta(fDelta, ref playerBounds, player);
        // A below-0.1 diamond is hidden every frame, but the base contact test still runs, so
        // touching it starts the five-second timer anyway.
        if (m_fValue < 0.1f) { m_pModel.SetActive(false); } else {
            itemLookCamera(player, m_pModel, m_pCamera, g_rotAdd);
        }
       

    }

    protected override void onItemVisable() {
        // A below-0.1 diamond stays hidden when its timer ends.
        if (m_fValue < 0.1f) { } else {
            m_pModel.SetActive(true);
        }
       
    }

    protected override void onPlayerContact(ref float fInvisableTime, IKartObj player) {
        fInvisableTime = -5.0f;
        m_pModel.SetActive(false);
        // No diamond is sent for a value below 0.1, though the hidden time is already set.
        if (m_fValue < 0.1f){return;}
        cmdData dt;
        dt.f1 = m_fValue;
        dt.pAny = null;

        player.RunCommand(objCmd.Cmd_IncDiamond, ref dt);
    }

    /// <summary>
    /// Same growth rule as GoldItem.RumCmd, applied to the diamond's value and model.
    /// </summary>
    public override void RumCmd(ItemCmd nCmd, ref cmdData dt) {
        if (nCmd == ItemCmd.CoinAddValue) {
            m_fValue += dt.f1;
            Vector3 scl = m_pModel.transform.localScale;
            if (scl.y < 1.1f) {
                m_pModel.transform.localScale = m_pModel.transform.localScale * (1.0f + m_fValue * 0.05f);

                Vector3 pos = m_pModel.transform.position;
                pos.y += (m_fValue * 0.05f);
                m_pModel.transform.position = pos;
            }
        }
    }
}
