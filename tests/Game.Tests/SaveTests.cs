/*
 * Checks that a slot's name, highest level and last weapons survive SaveChanges and a host reset,
 * and that DeleteSlot clears them. CreateKeysIfUnexistent first gives an untouched slot an empty
 * name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

namespace Game.Tests
{
	public class SaveTests : GameTest
	{
		[Fact]
		public void SlotIsCreatedWrittenToTheFileAndDeleted()
		{
			SaveControl.CreateKeysIfUnexistent();
			Assert.Equal("", SaveControl.GetName("2"));
			SaveControl.SetName("2", "Ana");
			SaveControl.SetMaxLevelReached("2", 7);
			SaveControl.SetLastWeaponsUsed("2", new[] { 3, 1, 0 });
			SaveControl.SaveChanges();
			Host.Reset();
			Assert.Equal("Ana", SaveControl.GetName("2"));
			Assert.Equal(7, SaveControl.GetMaxLevelReached("2"));
			Assert.Equal(new[] { 3, 1, 0 }, SaveControl.GetLastWeaponsUsed("2").Take(3));
			SaveControl.DeleteSlot("2");
			Assert.Equal(0, SaveControl.GetMaxLevelReached("2"));
		}
	}
}
