// Each weapon kind, selected as the weapon menu selects it, spawned by its gesture and landing a hit
// delivered as the physics engine's collision or trigger message.
using System.Linq;
using Client.Event;
using Client.Models.DataHelper;
using Client.Models.RuntimeDataStructure;
using Client.UI;
using EvtaRio.Library;
using HitMonster.Game.Monster;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class WeaponTests : BattleTest
	{
		static readonly Vector3 Space = new Vector3(150f, 1700f, 0f);

		[Theory]
		[InlineData("10102", "Axe", "click monster", "OnCollisionEnter")]
		[InlineData("10301", "ElectricShock", "click space", "OnTriggerEnter")]
		[InlineData("10302", "Grenade", "click space", "OnCollisionEnter")]
		[InlineData("10208", "Flamethrower", "hold space", "OnCollisionEnter")]
		[InlineData("10103", "Knife", "swipe", "OnCollisionEnter")]
		[InlineData("10207", "Bullet", "none", "OnCollisionEnter")]
		[InlineData("10401", "CircularSaw", "none", "OnCollisionEnter")]
		[InlineData("10104", "Sword", "click monster", "OnCollisionEnter")]
		[InlineData("10105", "WoodenDummy", "none", "OnCollisionEnter")]
		[InlineData("10303", "Icicle", "click space", "OnTriggerEnter")]
		[InlineData("10304", "Meteor", "hold space", "OnCollisionEnter")]
		[InlineData("10106", "Arrow", "swipe", "OnCollisionEnter")]
		[InlineData("10305", "FireColumn", "click space", "OnTriggerEnter")]
		[InlineData("10306", "PoisonGas", "click space", "OnTriggerStay")]
		public void EachWeaponKind_IsSpawnedByItsGesture_AndLandsAHit(string pWeaponId, string pModel, string pGesture, string pMessage)
		{
			MonsterController monster = EnterStage();
			EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(PlayerDataHelper.GetWeaponItemData(pWeaponId, 1)));
			Engine.Step();
			switch (pGesture)
			{
				case "click monster": Tap(OnScreen(monster.puppetMasterHead)); break;
				case "click space": Tap(Space); break;
				case "hold space": Engine.SetPointer(Space, true); break;
				case "swipe":
					Engine.SetPointer(Space, true);
					Engine.Step();
					Engine.SetPointer(Space + new Vector3(700f, 0f, 0f), true);
					Engine.Step();
					Engine.SetPointer(Space + new Vector3(700f, 0f, 0f), false);
					break;
			}
			Engine.Step(20);
			EnterCollision weapon = Object.FindObjectsOfType<EnterCollision>().Last(e => e.gameObject.activeInHierarchy && e.transform.root.name.StartsWith(pModel));
			if (pMessage == "OnCollisionEnter") Touch(weapon, monster.puppetMasterHead);
			else weapon.gameObject.SendMessage(pMessage, monster.puppetMasterHead.GetComponent<Collider>());
			Assert.True(monster.monsterData.HPData.Value < 100, pWeaponId);
			Engine.SetPointer(Space, false);
			Engine.Step();
		}
	

		static void Select(string pWeaponId)
		{
			EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(PlayerDataHelper.GetWeaponItemData(pWeaponId, 1)));
			Engine.Step();
		}

		[Fact]
		public void TheBarbecueRack_LocksTheMonsterOnItsStick_AndRoastsItWhileTheKnobTurns()
		{
			MonsterController monster = EnterStage();
			Select("10402");
			Engine.Step();
			Assert.True(Object.FindObjectOfType<BarbecueRackControllerUI>().gameObject.activeSelf);
			Assert.True(monster.lockType);
			Assert.Equal("stick", monster.animator.transform.parent.name);
			// what the controller UI's knob (RotationInMouse) raises while it is turned
			EventCenter.Notify(GameEvent.WEAPON_CONTROLLER_STAET, new Notification<bool[]>(new[] { true, true }));
			Engine.Step(20);
			Assert.Equal(100 - 2 * 12, monster.monsterData.HPData.Value);
			EventCenter.Notify(GameEvent.WEAPON_CONTROLLER_STOP, new Notification<bool[]>(new[] { false, false }));
			Engine.Step(12);
			Assert.Equal(100 - 2 * 12, monster.monsterData.HPData.Value);
		}

		[Fact]
		public void TheElectricChair_CatchesTheDroppedMonster_AndItsControllerUIStartsTheCurrent()
		{
			MonsterController monster = EnterStage();
			Select("10403");
			ElectricChair chair = Object.FindObjectOfType<ElectricChair>();
			Vector3? fixedOn = null;
			EventCenter.AddListener(GameEvent.MONSTER_UNMOVABLE, d => fixedOn = (d as Notification<Vector3>).Parameter);
			EventCenter.Notify(GameEvent.DROP_MONSTER, null);
			GameObject trigger = chair.transform.Find("Trap/Trigger").gameObject;
			for (int i = 0; i < 20 && trigger.activeSelf; i++, Engine.Step()) trigger.SendMessage("OnTriggerStay", monster.puppetMasterRoot.GetComponent<Collider>());
			Assert.Equal(chair.transform.Find("Center").position, fixedOn);

			Assert.False(chair.Damage.gameObject.activeSelf);
			Object.FindObjectOfType<ChairUIController>().transform.Find("Hurt").GetComponent<Button>().onClick.Invoke();
			Assert.True(chair.Damage.gameObject.activeSelf);
		}
	}
}
