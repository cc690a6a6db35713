/*
 * Plays the bag XML animation under the ru-RU culture, whose decimal separator is a comma, and
 * restores the previous culture in finally so later tests run unchanged. GameEvents watches the
 * animation player, and none of its lists may take effect before the animation ends.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class CutSceneTests
{
	[Fact]
	public void AnXmlCutScenePlaysOnItsSpriteAndItsEventsApplyAtTheEnd()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		try
		{
			World.Fresh();
			GameObject room = null, cheese = null, lamp = null, sack = null;
			xmlWorkEx2D anim = null;
			Host.Load(() =>
			{
				World.Camera();
				room = World.Obj("Room");
				GameObject player = World.Obj("BagAnimation", room);
				GameObject bag = World.Obj("bag", player);
				bag.AddComponent<exSprite>().textureName = "bag_open";
				anim = player.AddComponent<xmlWorkEx2D>();
				World.Set(anim, "xmlName", "bag");
				cheese = World.Obj("Cheese", room, false);
				lamp = World.Box("Lamp", Vector3.zero, room);
				lamp.collider.enabled = false;
				GameEvents events = World.Obj("Events", room).AddComponent<GameEvents>();
				events.onXMLAnimationEnd = anim;
				events.EnableObject = new[] { cheese };
				events.EnableColider = new[] { lamp };
				events.DeleteObject = new[] { World.Obj("Bag.closed", room) };
				sack = World.Obj("Sack", room);
				sack.AddComponent<exSprite>();
				events.HideObject = new[] { sack };
			});
			Host.Frame();
			Transform sprite = anim.transform.GetChild(0);
			// The sprite starts at x = 1000. Half a second in it must lie within 100 of the
			// origin, scaled below 1 and partly faded, with no event applied yet.
			Assert.Equal(1000f, sprite.localPosition.x);
			Host.Wait(0.5f);
			Assert.True(sprite.localPosition.x > -99.5f && sprite.localPosition.x < 100.5f);
			Assert.True(sprite.localScale.x < 1f && sprite.GetComponent<exSprite>().color.a < 1f);
			Assert.False(cheese.activeSelf);
			Assert.Equal(1f, sack.GetComponent<exSprite>().color.a);
			// 1.5 s in all, the player object is destroyed and each GameEvents list has taken
			// effect.
			Host.Wait(1f);
			Assert.Null(GameObject.Find("BagAnimation"));
			Assert.True(cheese.activeSelf);
			Assert.True(lamp.collider.enabled);
			Assert.Null(GameObject.Find("Bag.closed"));
			Assert.Equal(0f, sack.GetComponent<exSprite>().color.a);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
