/*
 * Pairs a head and body texture name; the private setters fix both values at construction.
 */
using Newtonsoft.Json;

namespace HitMonster.Game.Monster
{
    public class MonsterTextureData
    {


        public MonsterTextureData(string pHeadTextureName, string pBodyTextureName)
        {
            HeadTextureName = pHeadTextureName;
            BodyTextureName = pBodyTextureName;
        }

        public string HeadTextureName { get; private set; }
        public string BodyTextureName { get; private set; }
    }
}
