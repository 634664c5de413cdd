/*
 * Plays the special scenes through Play commands and checks the sounds, visibility lines and final
 * scene load they produce. The theory runs each scene from its load to the scene it loads next,
 * with no error line on the way.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpecialStagesTests : SceneTest
{
	[Fact]
	public void SP1OpensTheDoorWithTheKeyUnderThePotAndLeadsToSpa()
	{
		List<string> lines = Play("select 31; load SP1Action; tap onTapLockedDoor");
		Assert.Contains("sound s_dont_open", lines);

		// The key comes from under the pot and is dropped on the door before the door tap. After
		// 12 seconds the last line is the spa load and StageNumber has moved from 31 to 32.
		lines = Play("tap OnTapPotAuto; tap OnTapKey; tap onTapItemGetOk; drop item/key Image_door; tap onTapLockedDoor; wait 12");
		Assert.Equal("scene spa", lines[lines.Count - 1]);
		Assert.Equal(32, StageManager.Instance.StageNumber);
	}

	/// <summary>Left alone, the pot closes itself through Invoke two seconds after it opens.</summary>
	[Fact]
	public void SP1PotClosesByItself()
	{
		Play("load SP1Action; tap OnTapPotAuto");
		Assert.DoesNotContain("hide obj_pot2", Play("wait 1.9"));
		// So the pot closes between 1.9 and 2.1 seconds after it opens.
		Assert.Equal(new[] { "sound s_set", "hide obj_key", "hide obj_pot2", "show obj_pot" }, Play("wait 0.2"));
	}

	[Theory]
	[InlineData("SP_a_Action", "wait 16", "spb")]
	[InlineData("SP_b_Action", "wait 27", "spc")]
	[InlineData("SP_c_Action", "wait 10", "sp2")]
	[InlineData("SP2Action", "tap OnTapShelfs 1; tap OnTapDriver; tap onTapItemGetOk; drop item/driver obj_breaker; tap OnTapBreaker; wait 4", "spd")]
	[InlineData("SP_d_Action", "wait 25", "ending")]
	public void SceneRunsToItsSceneLoad(string component, string commands, string next)
	{
		List<string> lines = Play("load " + component + "; " + commands);
		Assert.DoesNotContain(lines, line => line.StartsWith("error"));
		Assert.Equal("scene " + next, lines[lines.Count - 1]);
	}
}
