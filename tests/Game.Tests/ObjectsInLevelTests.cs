// ObjectsInLevel, the registry of what monsters attack: filled by the level's own scripts (levelPositions, castleControl,
// BarricadeControl) and asked as monsterControl asks it.
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	/// <summary>
	/// Each test builds its own level with Level and Barricade, steps the host once so the new
	/// scripts register, then asks ObjectsInLevel's static methods directly.
	/// </summary>
	public class ObjectsInLevelTests : GameTest
	{
		// The level's center, and a castle of collider radius 3 on it.
		static GameObject Level()
		{
			// The levelPositions object comes first: as the second test shows, adding one starts a
			// new level with an empty registry, so it must be built before the castle and
			// barricades.
			Build.Script<levelPositions>(Build.Object("Level", Vector3.zero));
			var gui = Build.Object("GUICamera", Vector3.zero);
			gui.SetActive(false);
			Build.Script<GUIButtons>(gui);
			var castle = Build.Object("Castle", Vector3.zero);
			castle.tag = "castle";
			Build.Script<healthControl>(castle, h => h.healthPoints = 100);
			Build.Script<castleControl>(castle, c =>
			{
				c.GUICamera = gui;
				c.HornAudio = Build.Object("Horn", Vector3.zero, castle.transform);
				c.HornAudio.AddComponent<AudioSource>();
				c.LevelAudio = Build.Object("Song", Vector3.zero, castle.transform);
				c.LevelAudio.AddComponent<AudioSource>();
				// Radius 3 sets where the castle is hit: GetPositionFromObject gives points 3 from
				// the centre, such as (0, 3, 0) from the north.
				c.CastleColliderRadius = 3;
				c.DamagedParticles1 = Build.Object("Damaged1", Vector3.zero, castle.transform);
				c.DamagedParticles2 = Build.Object("Damaged2", Vector3.zero, castle.transform);
				c.DestroyedParticles = Build.Object("Destroyed", Vector3.zero, castle.transform);
			});
			return castle;
		}

		// A barricade of 10 HP placed on a quadrant, as the defense tray leaves it.
		static BarricadeControl Barricade(string orientation, int position)
		{
			var go = Build.Object("Barricade", LevelQuadrants.getFromQuadrant(orientation, position));
			Build.Script<healthControl>(go, h => h.healthPoints = 10);
			Build.Script<SoundControl>(go, s => s.SoundList = new AudioClip[0]);
			return Build.Script<BarricadeControl>(go, b =>
			{
				// Position and orientation match the quadrant the object was placed on, which is
				// the quadrant GetAllObjectsFrom later lists it under.
				b.Position = position;
				b.SetOrientation(orientation);
				b.PerfectBarricades = Build.Object("Perfect", go.transform.position, go.transform);
				b.ChangeStateEffect = Build.Object("ChangeState", go.transform.position, go.transform);
			});
		}

		[Fact]
		public void MonsterMeetsTheBarricadeInItsWayElseTheCastle()
		{
			var castle = Level();
			var inner = Barricade("N", 1);
			var middle = Barricade("N", 2);
			Barricade("NE", 2);
			Host.Step(0.1f);
			NoErrors();

			// Beyond the middle barricade (N, 3 plus 4 up), the first thing in the way is the
			// middle barricade; the NE one never counts for an N query.
			Vector3 atTheHole = LevelQuadrants.getFromQuadrant("N", 3) + new Vector3(0, 4, 0);
			Assert.Same(middle.gameObject, ObjectsInLevel.GetClosestObjectFrom(atTheHole, "N"));
			Vector3 pastTheMiddle = new Vector3(0, 11, 0);
			// From y 11 the middle barricade no longer counts as ahead, so the inner one is met;
			// from y 6 neither counts, and the castle is the fallback.
			Assert.Same(inner.gameObject, ObjectsInLevel.GetClosestObjectFrom(pastTheMiddle, "N"));
			Vector3 pastTheInner = new Vector3(0, 6, 0);
			Assert.Same(castle, ObjectsInLevel.GetClosestObjectFrom(pastTheInner, "N"));

			Vector3 east = LevelQuadrants.getFromQuadrant("E", 3);
			Assert.Same(castle, ObjectsInLevel.GetClosestObjectFrom(east, "E"));
			// With nothing in the east lane, GetClosestObjectFrom falls back to the castle, while
			// the raw query gives null.
			Assert.Null(ObjectsInLevel.GetRawClosestObjectFrom(east, "E"));
			Assert.Equal(2, ObjectsInLevel.GetAllObjectsFrom("N", 1).Length + ObjectsInLevel.GetAllObjectsFrom("N", 2).Length);
		}

		[Fact]
		public void BrokenBarricadeIsDroppedAndTheMonsterTurnsToTheCastle()
		{
			var castle = Level();
			var barricade = Barricade("S", 2);
			Host.Step(0.1f);
			Vector3 monster = LevelQuadrants.getFromQuadrant("S", 3);
			Assert.Same(barricade.gameObject, ObjectsInLevel.GetClosestObjectFrom(monster, "S"));

			// 50 damage against 10 HP breaks the barricade: SetDamage returns false and the S, 2
			// quadrant is emptied at once.
			Assert.False(barricade.SetDamage(50));
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("S", 2));
			Assert.Same(castle, ObjectsInLevel.GetClosestObjectFrom(monster, "S"));

			// A new level starts with an empty registry.
			Barricade("W", 1);
			Host.Step(0.1f);
			Build.Script<levelPositions>(Build.Object("NextLevel", Vector3.zero));
			Assert.Empty(ObjectsInLevel.GetAllObjectsFrom("W", 1));
			NoErrors();
		}

		// A spell with no target (the Banshee's hands') flies from its quadrant to the centre and asks on its way, as
		// monsterProjectile.MoveToCenterAndAttackWhatever does: with nothing in its way it meets the castle on its edge.
		[Fact]
		public void SpellMeetsWhatIsInItsWayElseTheCastleAtTheCentre()
		{
			var castle = Level();
			var barricade = Barricade("E", 1);
			Host.Step(0.1f);
			// From x -10 the castle's edge at x -3 is still far, so the raw query gives null; at x
			// -2.9 the point is inside radius 3 and meets the castle.
			Assert.Null(ObjectsInLevel.GetRawClosestObjectFrom(new Vector3(-10, 0, -2), "W"));
			GameObject met = ObjectsInLevel.GetRawClosestObjectFrom(new Vector3(-2.9f, 0, -2), "W");
			Assert.Same(castle, met);
			Assert.Equal(new Vector3(-3, 0, 0), ObjectsInLevel.GetPositionFromObject(met, "W"));
			Assert.Same(barricade.gameObject, ObjectsInLevel.GetRawClosestObjectFrom(new Vector3(14, 0, -2), "E"));
			NoErrors();
		}

		[Fact]
		public void CastleIsHitOnItsEdgeFacingTheMonster()
		{
			var castle = Level();
			Host.Step(0.1f);
			Assert.Same(castle, ObjectsInLevel.GetCastle());

			Assert.Equal(new Vector3(0, 3, 0), ObjectsInLevel.GetPositionFromObject(castle, "N"));
			Assert.Equal(new Vector3(-3, 0, 0), ObjectsInLevel.GetPositionFromObject(castle, "W"));
			Vector3 southEast = ObjectsInLevel.GetPositionFromObject(castle, "SE");
			Assert.Equal(3f, Vector3.Distance(Vector3.zero, southEast), 3);
			// The south-east point lies 3 from the centre on the diagonal where x equals minus y.
			Assert.True(southEast.x > 0 && southEast.y < 0 && Mathf.Abs(southEast.x + southEast.y) < 0.001f);

			// From (0, 10, 0) to the north edge at (0, 3, 0) is 7; a null target reads as
			// float.MaxValue.
			Assert.Equal(7f, ObjectsInLevel.GetDistanceFromObject(new Vector3(0, 10, 0), castle, "N"), 3);
			Assert.Equal(float.MaxValue, ObjectsInLevel.GetDistanceFromObject(new Vector3(0, 10, 0), null, "N"));
			NoErrors();
		}
	}
}
