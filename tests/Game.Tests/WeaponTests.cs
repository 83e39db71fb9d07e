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
	/// <summary>
	/// Each test enters a battle stage, picks a weapon by sending the same change-weapon event the
	/// weapon menu sends, drives pointer input and checks the monster's HP, which is 100 before any
	/// hit. Most hits are sent by hand as collision or trigger messages using the monster's head
	/// collider, so a test does not wait on physics to bring weapon and monster together. Weapons
	/// that need the pointer held are released at the end so no press is left down.
	/// </summary>
	public class WeaponTests : BattleTest
	{
		/// <summary>
		/// A screen point in pixels away from the monster; the magnifier held here for 20 frames
		/// leaves the HP at 100.
		/// </summary>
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
		[InlineData("10551", "Ballista", "swipe", "OnTriggerEnter")]
		[InlineData("10552", "BigPendulum", "none", "OnTriggerEnter")]
		[InlineData("10554", "Tornado", "click space", "OnTriggerStay")]
		public void EachWeaponKind_IsSpawnedByItsGesture_AndLandsAHit(string pWeaponId, string pModel, string pGesture, string pMessage)
		{
			MonsterController monster = EnterStage();
			// The weapon is passed as level-1 item data, and one frame lets the player switch to
			// it.
			EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(PlayerDataHelper.GetWeaponItemData(pWeaponId, 1)));
			Engine.Step();
			switch (pGesture)
			{
				case "click monster": Tap(OnScreen(monster.puppetMasterHead)); break;
				case "click space": Tap(Space); break;
				// The pointer stays down until the release at the end of the test.
				case "hold space": Engine.SetPointer(Space, true); break;
				// A swipe is three frames: press, move 700 pixels to the right while held, then
				// release.
				case "swipe":
					Engine.SetPointer(Space, true);
					Engine.Step();
					Engine.SetPointer(Space + new Vector3(700f, 0f, 0f), true);
					Engine.Step();
					Engine.SetPointer(Space + new Vector3(700f, 0f, 0f), false);
					break;
			}
			// Twenty frames give the gesture time to spawn the weapon.
			Engine.Step(20);
			// The most recently found active collision component whose root name starts with the
			// model name is taken as the spawned weapon.
			EnterCollision weapon = Object.FindObjectsOfType<EnterCollision>().Last(e => e.gameObject.activeInHierarchy && e.transform.root.name.StartsWith(pModel));
			if (pMessage == "OnCollisionEnter") Touch(weapon, monster.puppetMasterHead);
			else weapon.gameObject.SendMessage(pMessage, monster.puppetMasterHead.GetComponent<Collider>());
			// The weapon id is the assertion message, so a failure names the case that failed.
			Assert.True(monster.monsterData.HPData.Value < 100, pWeaponId);
			Engine.SetPointer(Space, false);
			Engine.Step();
		}
	

		static void Select(string pWeaponId)
		{
			EventCenter.Notify(GameEvent.CHANGE_WEAPON, new Notification<WeaponItemData>(PlayerDataHelper.GetWeaponItemData(pWeaponId, 1)));
			Engine.Step();
		}

		// The trap mine sets off its blast at once, the landmine only once it has landed on the floor,
		// the bomb by turning into the blast; the blast is what hurts the monster.
		[Theory]
		[InlineData("10501", "TrapMine", false)]
		[InlineData("10502", "Landmine", true)]
		[InlineData("10504", "Bomb", false)]
		public void AWeaponSettingOffABlastOnContact_HurtsTheMonsterWithTheBlast(string pWeaponId, string pModel, bool pArmsOnTheFloor)
		{
			MonsterController monster = EnterStage();
			Select(pWeaponId);
			Tap(Space);
			// Exactly one of the model must have spawned from the tap.
			DamageEffect weapon = Spawned(pModel).Single();
			if (pArmsOnTheFloor)
			{
				// The landmine first touches the floor object, and a frame runs so it can arm
				// before the monster touches it.
				Touch(weapon, GameObject.Find("GamePlaySite"));
				Engine.Step();
			}
			Touch(weapon, monster.puppetMasterHead);
			// The weapon's own touch must do no damage; only the blast hurts the monster.
			Assert.Equal(100, monster.monsterData.HPData.Value);
			Touch(Object.FindObjectsOfType<DamageEffect>().Single(d => d.name == "Blast(Clone)"), monster.puppetMasterHead);
			Assert.True(monster.monsterData.HPData.Value < 100, pWeaponId);
		}

		[Fact]
		public void TheNeedleTimeBomb_BurstsIntoEightNeedlesWhenItsTimeIsUp_AndANeedleHits()
		{
			MonsterController monster = EnterStage();
			Select("10503");
			Tap(Space);
			Assert.Single(Spawned("NeedleTimeBomb"));
			// Sixty frames run out the bomb's timer. Afterwards the bomb is gone and exactly eight
			// needle clones exist.
			Engine.Step(60);
			Assert.Empty(Spawned("NeedleTimeBomb"));
			DamageEffect[] needles = Object.FindObjectsOfType<DamageEffect>().Where(d => d.name == "Needle(Clone)").ToArray();
			Assert.Equal(8, needles.Length);
			Touch(needles[0], monster.puppetMasterHead);
			Assert.True(monster.monsterData.HPData.Value < 100);
		}

		// The grenade's blast opens when its fuse is out, and the grenade is gone half a second later.
		[Fact]
		public void TheGrenade_BlowsUpWhenItsFuseIsOut_AndIsRemovedAfterTheBlast()
		{
			EnterStage();
			Select("10302");
			Tap(Space);
			BoomEffect grenade = Object.FindObjectsOfType<BoomEffect>().Single(b => b.gameObject.activeInHierarchy);
			GameObject blast = grenade.transform.Find("Boom").gameObject;
			Assert.False(blast.activeSelf);
			// After 16 frames the blast child is active, and 16 frames later the grenade has been
			// destroyed.
			Engine.Step(16);
			Assert.True(blast.activeSelf);
			Engine.Step(16);
			// Unity's overloaded == reports a destroyed object as null even while the C# reference
			// is still set, so this check works where a plain null assertion would not.
			Assert.True(grenade == null);
		}

		[Fact]
		public void TheSpikedBall_IsDraggedByThePointerOntoTheMonster_AndHitsIt()
		{
			MonsterController monster = EnterStage();
			Select("10505");
			DragWeapon ball = Object.FindObjectOfType<DragWeapon>();
			Engine.SetPointer(Space, true);
			Engine.Step();
			Vector3 head = OnScreen(monster.puppetMasterHead);
			head.z = 0f; // a pointer position has no depth
			Engine.SetPointer(head, true);
			Engine.Step(30);
			// While it is dragged, the ball is on the DragWeapon layer. After release it returns
			// to the Weapon layer.
			Assert.Equal(LayerMask.NameToLayer("DragWeapon"), ball.gameObject.layer);
			// Thirty frames with the pointer over the head's screen position bring the ball within
			// 0.1 units of the head.
			Assert.True(Vector3.Distance(ball.transform.position, monster.puppetMasterHead.transform.position) < 0.1f);
			Touch(ball, monster.puppetMasterHead);
			Assert.True(monster.monsterData.HPData.Value < 100);
			Engine.SetPointer(Space, false);
			Engine.Step();
			Assert.Equal(LayerMask.NameToLayer("Weapon"), ball.gameObject.layer);
		}

		// The AKM is dragged beside the monster's head, and its bullets fly at the head.
		[Fact]
		public void TheAKM_IsDraggedBesideTheMonster_AndItsBulletsFlyIntoIt()
		{
			MonsterController monster = EnterStage();
			Select("10207");
			Engine.SetPointer(Space, true);
			Engine.Step();
			// The head's world position is taken before the drag, and the drag target is 300
			// pixels to the right of the head on screen.
			Vector3 head = monster.puppetMasterHead.transform.position, beside = OnScreen(monster.puppetMasterHead) + new Vector3(300f, 0f, 0f);
			beside.z = 0f;
			Engine.SetPointer(beside, true);
			Engine.Step(30);
			Transform gun = Object.FindObjectOfType<AutoFiring>().transform;
			FlyingObject bullet = Object.FindObjectsOfType<FlyingObject>().Last(f => f.name.StartsWith("Bullet"));
			// The gun must end up 0.5 to 3 world units to the right of the head, and the newest
			// bullet within 0.3 units of the head's height.
			Assert.InRange(gun.position.x - head.x, 0.5f, 3f);
			Assert.InRange(bullet.transform.position.y, head.y - 0.3f, head.y + 0.3f);
			Touch(bullet, monster.puppetMasterHead);
			Assert.True(monster.monsterData.HPData.Value < 100);
			Engine.SetPointer(Space, false);
			Engine.Step();
		}

		// The turret rises to the ceiling and sweeps; a monster in its sight stops it and it fires bullets at it.
		[Fact]
		public void TheTurret_FiresBulletsAtTheMonsterInItsSight()
		{
			MonsterController monster = EnterStage();
			Select("10555");
			// Forty frames give the turret time to rise and begin sweeping before the monster
			// enters its sight trigger; ten more let it fire.
			Engine.Step(40);
			Object.FindObjectOfType<TurretController>().enterTrigger.SendMessage("OnTriggerEnter", monster.puppetMasterHead.GetComponent<Collider>());
			Engine.Step(10);
			FlyingObject[] bullets = Object.FindObjectsOfType<FlyingObject>().Where(f => f.name.StartsWith("Bullet")).ToArray();
			Assert.NotEmpty(bullets);
			Touch(bullets[0], monster.puppetMasterHead);
			Assert.True(monster.monsterData.HPData.Value < 100);
		}

		// Held from empty space, the magnifier follows the pointer with its lens shown, and burns the monster once the lens is over it.
		[Fact]
		public void TheMagnifier_BurnsTheMonsterUnderItsLensWhileThePointerIsHeld()
		{
			MonsterController monster = EnterStage();
			Select("10553");
			Engine.SetPointer(Space, true);
			Engine.Step(20);
			Assert.Equal(100, monster.monsterData.HPData.Value);
			Vector3 head = OnScreen(monster.puppetMasterHead);
			Engine.SetPointer(new Vector3(head.x, head.y, 0f), true);
			// HP falls only once the held pointer has moved over the head's screen position.
			Engine.Step(20);
			Assert.True(monster.monsterData.HPData.Value < 100);
			int hp = monster.monsterData.HPData.Value;
			Engine.SetPointer(Space, false);
			Engine.Step(20);
			// After release, 20 more frames leave the HP unchanged, so burning happens only while
			// the pointer is held.
			Assert.Equal(hp, monster.monsterData.HPData.Value);
		}

		[Fact]
		public void TheBarbecueRack_LocksTheMonsterOnItsStick_AndRoastsItWhileTheKnobTurns()
		{
			MonsterController monster = EnterStage();
			// Put back before any hit, the rack lets the monster go, and it stands again at its start.
			Select("10402");
			// Switching from the rack to 10101 before any hit unlocks the monster, turns its agent
			// back on and puts it at (0, 7, 0).
			Select("10101");
			Assert.False(monster.lockType);
			Assert.Equal((true, new Vector3(0f, 7f, 0f)), (monster.Agent.enabled, monster.Agent.transform.position));
			Select("10402");
			Engine.Step();
			Assert.True(Object.FindObjectOfType<BarbecueRackControllerUI>().gameObject.activeSelf);
			Assert.True(monster.lockType);
			// While locked, the monster's animator is parented under the rack's "stick" object.
			Assert.Equal("stick", monster.animator.transform.parent.name);
			// the player presses the controller UI's knob and turns it
			GameObject knob = Object.FindObjectOfType<RotationInMouse>().gameObject;
			Vector3 at = new Vector3(500f, 500f, 0f);
			// The pointer stays pressed on the knob for 20 frames, moving 20 pixels to the right
			// each frame (x 500 up to 880), with a frame run after each move.
			for (int i = 0; i < 20; i++, Engine.Step()) Engine.SetPointer(at + new Vector3(20f * i, 0f, 0f), true, knob);
			Engine.SetPointer(at, false, knob);
			Engine.Step();
			int roasted = monster.monsterData.HPData.Value;
			Assert.True(roasted < 100);
			// Thirty frames after the knob is released the HP has not changed, so roasting happens
			// only while the knob is turned.
			Engine.Step(30);
			Assert.Equal(roasted, monster.monsterData.HPData.Value);
		}

		[Fact]
		public void TheElectricChair_CatchesTheDroppedMonster_AndItsControllerUIStartsTheCurrent()
		{
			MonsterController monster = EnterStage();
			Select("10403");
			ElectricChair chair = Object.FindObjectOfType<ElectricChair>();
			Vector3? fixedOn = null;
			// The listener records the position sent with the monster-unmovable event, which must
			// be the chair's Center.
			EventCenter.AddListener(GameEvent.MONSTER_UNMOVABLE, d => fixedOn = (d as Notification<Vector3>).Parameter);
			EventCenter.Notify(GameEvent.DROP_MONSTER, null);
			GameObject trigger = chair.transform.Find("Trap/Trigger").gameObject;
			// The trigger is fed the monster's root collider each frame until it turns itself off,
			// for at most 20 frames.
			for (int i = 0; i < 20 && trigger.activeSelf; i++, Engine.Step()) trigger.SendMessage("OnTriggerStay", monster.puppetMasterRoot.GetComponent<Collider>());
			Assert.Equal(chair.transform.Find("Center").position, fixedOn);

			// The damage area stays off until the controller UI's Hurt button is pressed.
			Assert.False(chair.Damage.gameObject.activeSelf);
			Press(Object.FindObjectOfType<ChairUIController>().transform.Find("Hurt"));
			Assert.True(chair.Damage.gameObject.activeSelf);
			for (int i = 0; i < 16; i++, Engine.Step()) chair.Damage.SendMessage("OnTriggerStay", monster.puppetMasterRoot.GetComponent<Collider>());
			// Sixteen frames of contact with the damage area take the HP from 100 to 95.
			Assert.Equal(95, monster.monsterData.HPData.Value);
		}
	}
}
