/*
 * Adds a ghost mode to the player kart that is tied to sprinting. ColliderInitialize finds the
 * ghost body effect and loads two shadow materials. It also builds a hidden box trigger whose
 * triggerDispatcher sends every trigger hit back to this controller. beginSprint shows the ghost
 * body, swaps the shadow material and enables the trigger, and endSprint undoes those steps. While
 * the trigger is active, ColliderFixedUpdate moves it onto the kart each physics step, and hits on
 * tagged karts go to onGhostContactKart. ColliderInitialize must run before the other overrides,
 * because they use the objects it creates.
 */
using UnityEngine;


public class GhostPlayerController : PlayerController
{
    protected GameObject ghostEffect;
    protected Material ghostShardowMaterial,blackShardowMaterial;

    protected GameObject               m_pTrigger;
    public override void ColliderInitialize(RoadInfo.WPInfo[] pByroad, int nWPIndex, ref Vector3 pos, ref Quaternion rotation, float[] pPhyConfig)
    {
        base.ColliderInitialize(pByroad, nWPIndex, ref pos, ref rotation, pPhyConfig);

        ghostEffect = m_gmKart.transform.FindChild("CarBody/Ghost").gameObject;
        ghostShardowMaterial = Resources.Load("Ghost/cheyin_Ghost") as Material;
        blackShardowMaterial = Resources.Load("Ghost/cheyin") as Material;
        // The trigger starts inactive, so it only reports hits between beginSprint and endSprint.
        m_pTrigger = new GameObject("boundtrigger"); m_pTrigger.SetActive(false);
        m_pTrigger.tag = "WMZ_Player";
        // The trigger is parented to the kart's parent rather than to the kart, so
        // ColliderFixedUpdate has to copy the kart's pose onto it by hand.
        m_pTrigger.transform.parent = transform.parent;
        BoxCollider box = m_pTrigger.AddComponent<BoxCollider>();
        box.isTrigger = true;
        // The box is 1 by 1 by 2, longest along local z, and its centre is raised 0.5 so its
        // bottom sits at the pivot height.
        box.size    = new Vector3(1f, 1f, 2f);        
        box.center = new Vector3(0, 0.5f, 0);
        triggerDispatcher pDispatcher = m_pTrigger.AddComponent<triggerDispatcher>();
        // This link must be set before the trigger is enabled, or the dispatcher's forward call
        // would hit a null controller.
        pDispatcher.m_pController = this;
        
    }




    protected override void beginSprint(NitroData pNitro, int nNewState)
    {
        base.beginSprint(pNitro, nNewState);

        ghostEffect.SetActive(true);
        normalCar.SetActive(false);
        // The shadow's child named "cheyin" is looked up again on every call, and its material is
        // swapped between the two loaded materials.
        GameObject obShadowCar = m_gmShadow.transform.FindChild("cheyin").gameObject;
        obShadowCar.GetComponent<MeshRenderer>().material = ghostShardowMaterial;
        m_pTrigger.SetActive(true);
       
        
    }

    protected override void endSprint(int nNewState)
    {
        base.endSprint(nNewState);
        m_pTrigger.SetActive(false);
        normalCar.SetActive(true);
        ghostEffect.SetActive(false);
        GameObject obShadowCar = m_gmShadow.transform.FindChild("cheyin").gameObject;
        obShadowCar.GetComponent<MeshRenderer>().material = blackShardowMaterial;

       
    }

    public override void ColliderFixedUpdate(float fDelta)
    {
        base.ColliderFixedUpdate(fDelta);
        Transform trnGhost = m_pTrigger.transform;
        Transform trnMySelf = transform;
        trnGhost.position = trnMySelf.position;
        trnGhost.rotation = trnMySelf.rotation;
    }

    public override void OnAIContactPlayer(KartController pAI, Vector3 worldPos, int nType)
    {
        base.OnAIContactPlayer(pAI, worldPos, nType);
        // An AI contact is reported as mode 0, which does nothing in this class; subclasses
        // override onGhostContactKart to act on it.
        onGhostContactKart(0, nType);
    }
    protected virtual void onGhostContactKart(int nMod, int nType)
    {
        switch (nMod)
        {
            case 0:
                break;
            case 1:
                switch (nType)
                {
                    // Mode 1, a pass through the ghost trigger, adds 0.1 nitro for type 1 and 0.2
                    // for type 2.
                    case 1:
                        m_nitroData.IncNitro(0.1f);
                        break;
                    case 2:
                        m_nitroData.IncNitro(0.2f);
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
        

    }

    protected override void onSprint(ref NitroData pNitro, float fDelta)
    {
        base.onSprint(ref pNitro, fDelta);
    }
    public override void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            // Hits with player-tagged colliders are ignored.
            case "WMZ_Player":                
                break;
            case "WMZ_AI":                              
                // "WMZ_AI" maps to type 1 and "WMZ_AI2" to type 2, both in mode 1.
                onGhostContactKart(1, 1);
                break;

            case "WMZ_AI2":
               
                onGhostContactKart(1, 2);
                break;
                
            default:
                // Any other collider that is itself a trigger goes to onContact with a null second
                // argument; solid colliders are ignored.
                if (other.isTrigger)
                    onContact(other, null);
                else
                {
                }
                break;
        }
        
    }


    /// <summary>
    /// Unity sends OnTriggerEnter to the trigger object's own components, so this helper passes
    /// each event on to m_pController.
    /// </summary>
    public class triggerDispatcher : MonoBehaviour
    {
        public KartController m_pController = null;
        protected void OnTriggerEnter(Collider other)
        {
            m_pController.OnTriggerEnter(other);
        }
    }
    
    public override int ColliderFinalize()
    {
        base.ColliderFinalize();
        // Re-enables collisions inside the KartOnly layer, and returns -1 whatever the base call
        // returned.
        UnityEngine.Physics.IgnoreLayerCollision(IKartObj.g_nLayerIndex_KartOnly, IKartObj.g_nLayerIndex_KartOnly, false);
        return -1;
    }

    /// <summary>
    /// Empty override, so no elimination effect is played for this kart.
    /// </summary>
    public override void PlayEffect_Eliminated()
    {
    }
}
