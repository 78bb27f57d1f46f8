/*
 * Uses SurviveMode2EvtHandler's survival rules, building racers with GhostPlayerController and
 * NpcController.
 */
using UnityEngine;

public class GhostModeEvtHandler : SurviveMode2EvtHandler
{
    public override IKartObj[] CreateRacers()
    {
        return createRacers<GhostPlayerController, NpcController>(8);
    }
}
