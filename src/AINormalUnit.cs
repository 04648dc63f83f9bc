/*
 * Gives a basic unit its per-frame behaviour: it stands dazed or dancing, attacks the nearest
 * target when its frame-counted attack timer allows, or walks forward. OnInit sets the attack
 * interval once from the node's attack rate. OnUpdate then picks a state each frame through the
 * node's SetState, with CheckMoveAction choosing between moving and standing.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AI/AINormalUnit")]
public class AINormalUnit : BattleNodeAI
{
    protected override void OnInit()
    {
        // Only left-side units take halo buffs here.
        if (Node.IsLeft)
        {
            AddBuffByHalos(Node.IsLeft);
        }

        // -1 marks an unset interval. It is counted in frames because _attackTime grows by one
        // each Update, e.g. AtkRate 1.5 at a target frame rate of 30 gives 45 frames.
        if (_attackSpeed == -1)
        {
            _attackSpeed = Node.AtkRate*Application.targetFrameRate;
            // Starting the timer full lets the first attack happen as soon as a target is found.
            _attackTime = _attackSpeed;
        }
    }
    
    /// <summary>
    /// 状态检测
    /// </summary>
    protected override void OnUpdate()
    {
		if (!Node.InBattleGround)
		{
			return ;
		}
        // Dizzy and dancing nodes still move or stand via CheckMoveAction. Dancing loops victory11
        // and returns; a dizzy node that has just started daze11 falls through to CheckMoveAction
        // again at the end.
        if (Node.Dizziness > 0 || Node.Dance > 0)
        {
            this.CheckMoveAction();
            if (Node.Dance > 0)
            {
                if (Node.Ani.IsPlaying("victory11"))
                {
                    return;
                }
                Node.Ani.Play("victory11");
                return;
            }
            else
            {
                if (Node.Ani.IsPlaying("daze11"))
                {
                    return;
                }
                Node.Ani.Play("daze11");
            }
        }
        else if (Node.CantAtt == 0 && Node.IsPasue == false)
        {
            // With a target in reach the node attacks once the frame timer has reached the
            // interval, or idles until then. With no target it falls through to move.
            var atkinfo = this.GetAttackTargets();
            if (atkinfo != null)
            {
                if (_attackTime >= _attackSpeed)
                {
                    _attackTime = 0;
                    var state = Node.SetState<AttackAction>();
                    StartCoroutine(state.DoAttack(atkinfo.MainTarget, atkinfo.Targets));   
                }
                else
                {
                    Node.SetState<NoneAction>();
                }
                return;
            }
        }
        else
        {
            // Attack locked or paused: stand still and stop the animation.
            Node.SetState<NoneAction>();
            Node.Ani.Stop();
            return;
        }

        this.CheckMoveAction();
    }
    
    /// <summary>
    /// 移动检测
    /// </summary>
    protected void CheckMoveAction()
    {
        if (Node.CantMove == 0 && Node.IsPasue == false)
        {
            Node.SetState<MoveAction>();
        }
        else
        {
            Node.SetState<NoneAction>();
        }
    }
}
