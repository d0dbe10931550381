/// <summary>
/// Names seventeen frame data fields valued 0 to 16. They run from State and NextState through hit,
/// animation, push-back and block reaction fields.
/// </summary>
public enum eFrameDataField
{
    State,
    NextState,
    HitRange,
    HitFrame,
    HitDistance,
    AnimOverFrame,
    ReactOverFrame,
    DashBackDistance,
    CapsuleReduction,
    PushBackDistance,
    ReactionName,
    Reaction_AnimOverFrame,
    UpperBlockReactionName,
    UpperBlockReaction_AnimOverFrame,
	CounterBlockReactionName,
	CounterBlockReaction_AnimOverFrame,
	BloackReaction_PushBackDistance
}
