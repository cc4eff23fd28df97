/*
 * Runs the deer into a tutorial trigger with tutorialSet at 0 or 1 and checks the hint box and its
 * lines.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Scene
{
	[Theory, InlineData(0), InlineData(1)]
	public void TouchedTriggerShowsItsHintThenTheNextUnlessTurnedOff(int tutorialSet)
	{
		PlayerPrefs.SetInt("tutorialSet", tutorialSet);
		GameObject box = Make("tutorialBox", null, typeof(GUITexture), typeof(tutorialManager));
		tutorialManager tm = box.GetComponent<tutorialManager>();
		// The box and lines start clear, so the alpha checks pass only after the manager shows
		// them.
		box.guiTexture.color = Color.clear;
		tm.line1 = Make("Line1", box.transform, typeof(GUIText)).guiText;
		tm.line2 = Make("Line2", box.transform, typeof(GUIText)).guiText;
		tm.line1.color = tm.line2.color = Color.clear;
		GameObject zone = Make("Zone", null, typeof(tutorialTrigger));
		zone.AddComponent<BoxCollider>().isTrigger = true;
		zone.GetComponent<tutorialTrigger>().tutorialType = 1;
		GameObject deer = Make("Deer", null, typeof(CharacterController));
		deer.tag = "Player";
		// The deer starts outside the trigger and is moved into it after half a second, so it
		// enters mid-run.
		deer.transform.position = new Vector3(-5, 0, 0);
		Run(0.5f);
		deer.transform.position = Vector3.zero;
		Run(1);
		// With tutorialSet 1 the box is inactive, no text is set and the trigger survives; with 0
		// the trigger is removed and the first hint shows.
		if (tutorialSet == 1)
		{
			Assert.False(box.activeSelf);
			Assert.Equal("", tm.line1.text);
			Assert.NotNull(GameObject.Find("Zone"));
			return;
		}
		Assert.Null(GameObject.Find("Zone"));
		Assert.Equal("Press Tab to open inventory", tm.line1.text);
		Assert.Equal(0.5f, box.guiTexture.color.a, 1);
		Assert.Equal(1, tm.line2.color.a, 1);
		Run(5.5f);
		Assert.Equal("Assign items and powers to 1-6", tm.line1.text);
		Assert.True(box.guiTexture.color.a > 0.2f);
	}
}
