/*
 * A trigger volume that hits any BattleNode on another Side, adding defence anger and kill anger.
 * When NeedDestroy is set, it removes itself after Delay.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class FlyAttack : MonoBehaviour
{
    //这个攻击是哪个节点的 小兵的弹道不会算做武圣
    public BattleNode BNode;

    public int Side;

    public float Delay;

    //如果给谁添加这个脚本则给谁添加可销毁的属性
    public bool NeedDestroy;

    internal void Start()
    {

    }

    internal void OnTriggerEnter(Collider other)
    {
        var enemy = other.GetComponent<BattleNode>();
        if (enemy != null && enemy.Side != Side)
        {
            var hurt = enemy.GetComponent<HurtAction>();
            // Targets that are dead or have no enabled HurtAction are not hit.
            if (hurt != null && hurt.enabled && enemy.Hp > 0)
            {
                var hit = hurt.BeAttatk(BNode, null, true);
                // A null hit result returns early, which also skips the NeedDestroy removal.
                if (hit == null) return;
                enemy.AddDefAngry(hit.Value);
                if (hit.Kill)
                {
                    //被击杀的目标是否为玩家英雄
                    var hero = enemy.OriData.HeroType == 0x00;        
                    BNode.AddDeadAngry(hero);
                }
            }

            // A disabled or dead enemy still triggers this removal.
            if (NeedDestroy)
                Destroy(this.gameObject, this.Delay);
        }
    }
}
