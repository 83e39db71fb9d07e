/*
 * Holds a list of taunt strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HitMonster.Game.Monster
{
public class MonsterTalkData
{
    public List<string> ProvocativeList;
}
}
