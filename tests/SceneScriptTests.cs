/*
 * Checks scene scripts after a fresh launch: the face highlighter on a ProBuilder plane,
 * constant-speed movers and rotators, a self-destroying object, a camera viewport fitted between
 * two markers, and the outfit selector's inspector buttons pressed through Game.Press. Time
 * advances through Game.Seconds or one frame at a time with Host.Run. Positions and rotations are
 * compared with Game.Near within 0.01.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ProBuilder2.Common;
using UnityEngine;
using Xunit;

public class SceneScriptTests
{
	/// <summary>
	/// Rotations are compared by where they send this fixed vector, so Game.Near's distance check
	/// can be used on them.
	/// </summary>
	static readonly Vector3 Probe = new Vector3(1f, 2f, 3f);

	/// <summary>
	/// Exactly one face may be blue; Single throws if none or several are.
	/// </summary>
	static pb_Face Blue(pb_Object plane) => plane.faces.Single(f => f.color.Equals(Color.blue));

	[Fact]
	public void TheFaceUnderTheWanderingProbeIsBlueThePreviousWhiteAgainAndAMissingPlaneOnlyWarns()
	{
		Scene scene = Game.FirstLaunch();
		Game.Seconds(1);
		// The private target field is read through reflection. The plane must start at world x 0
		// and reach the highlighter's travel distance in z.
		pb_Object plane = (pb_Object)typeof(HighlightNearestFace).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene.highlight);
		Assert.Equal(0f, plane.vertices.Min(v => v.x + plane.transform.position.x), 3);
		Assert.Equal(scene.highlight.travel, plane.vertices.Max(v => v.z + plane.transform.position.z), 3);

		pb_Face first = Blue(plane);
		// The probe position in the plane's local space must lie within the blue face's corner
		// bounds in x and z.
		Vector3 point = plane.transform.InverseTransformPoint(scene.highlight.transform.position);
		Vector3[] corners = first.distinctIndices.Select(i => plane.vertices[i]).ToArray();
		Assert.InRange(point.x, corners.Min(v => v.x), corners.Max(v => v.x));
		Assert.InRange(point.z, corners.Min(v => v.z), corners.Max(v => v.z));
		// Steps at most 1800 frames (60 s) until the highlight moves on; the face it left must be
		// white again.
		for (int i = 0; i < 1800 && Blue(plane) == first; i++)
		{
			Host.Run(1);
		}
		Assert.NotSame(first, Blue(plane));
		Assert.Equal(Color.white, first.color);

		// Destroy takes effect after a frame, and the warning is printed on the frame after that.
		// Console.Out is captured only for that frame and restored in finally, so later output is
		// unaffected.
		UnityEngine.Object.Destroy(plane.gameObject);
		Host.Run(1);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Host.Run(1);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("Warning: Missing the ProBuilder Mesh target!", output.ToString().Trim());
	}

	[Fact]
	public void TerrainMoversAndRotateGoBySpeedTimesTimeInTheirLocalAxes()
	{
		Scene scene = Game.FirstLaunch();
		Game.Seconds(1);
		ModularTerrainCameraControl camera = scene.terrainCamera;
		ModularTerrainCloudsControl clouds = scene.clouds;
		Vector3 cameraStart = camera.transform.position, cloudsStart = clouds.transform.position;
		Quaternion sunStart = scene.sun.transform.rotation, rotateStart = scene.rotate.transform.rotation;
		Game.Seconds(2);

		// Over 2 s each mover travels speed × 2 along its own rotated axes; the clouds move only
		// in x and z. The sun turns by its x and y speeds × 2, and rotate turns about z.
		Game.Near(cameraStart + camera.transform.rotation * new Vector3(camera.cameraMoveSpeed_x * 2f, camera.cameraMoveSpeed_y * 2f, camera.cameraMoveSpeed_z * 2f),
			camera.transform.position);
		Game.Near(cloudsStart + clouds.transform.rotation * new Vector3(clouds.cloudsMoveSpeed_x * 2f, 0f, clouds.cloudsMoveSpeed_z * 2f), clouds.transform.position);
		Game.Near(sunStart * Quaternion.Euler(scene.sun.sunRotationSpeed_x * 2f, scene.sun.sunRotationSpeed_y * 2f, 0f) * Probe, scene.sun.transform.rotation * Probe);
		Game.Near(rotateStart * Quaternion.Euler(0f, 0f, scene.rotate.speed * 2f) * Probe, scene.rotate.transform.rotation * Probe);
	}

	[Fact]
	public void TimeKillerDestroysItsObjectAtItsLifeTime()
	{
		Scene scene = Game.FirstLaunch();
		// The object must still exist 0.1 s before lifeTime and be destroyed 0.1 s after it.
		Game.Seconds(scene.timeKiller.lifeTime - 0.1);
		Assert.True(scene.timeKiller.gameObject != null);
		Game.Seconds(0.2);
		Assert.True(scene.timeKiller.gameObject == null);
	}

	static Vector3 SeenAt(Camera camera, float x, float y)
	{
		// Maps a screen pixel to a world point 10 units in front of an orthographic camera. For
		// example, orthographicSize 5 on an 800-pixel-high screen gives 0.0125 units per pixel.
		float unitsPerPixel = 2f * camera.orthographicSize / Screen.height;
		return camera.transform.position + camera.transform.rotation * new Vector3((x - Screen.width / 2f) * unitsPerPixel, (y - Screen.height / 2f) * unitsPerPixel, 10f);
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenTheCornersAndIsOffWhileTopLeftIsInactive()
	{
		Scene scene = Game.FirstLaunch();
		Screen.width = 1000;
		Screen.height = 800;
		Game.Seconds(0.1);
		// Corners at pixels (100,600) and (500,200) on a 1000×800 screen give a rect of x 0.1, y
		// 200/800 = 0.25, width 400/1000 = 0.4 and height 400/800 = 0.5. The orthographic size is
		// fullSize scaled by that 0.5 height.
		scene.viewport.topLeft.position = SeenAt(Camera.main, 100f, 600f);
		scene.viewport.bottomRight.position = SeenAt(Camera.main, 500f, 200f);
		Game.Seconds(0.1);
		Camera camera = scene.viewport.GetComponent<Camera>();
		Game.Near(0.1f, camera.rect.x);
		Game.Near(0.25f, camera.rect.y);
		Game.Near(0.4f, camera.rect.width);
		Game.Near(0.5f, camera.rect.height);
		Game.Near(scene.viewport.fullSize * 0.5f, camera.orthographicSize);
		Assert.True(camera.enabled);

		// An inactive top-left marker turns the viewport camera off.
		scene.viewport.topLeft.gameObject.SetActive(false);
		Game.Seconds(0.1);
		Assert.False(camera.enabled);
	}

	/// <summary>
	/// A part counts as shown when the first Renderer in it or its children is enabled.
	/// </summary>
	static List<GameObject> Shown(IEnumerable<GameObject> parts) => parts.Where(p => p.GetComponentInChildren<Renderer>().enabled).ToList();

	[Fact]
	public void AssignInspectorCollectsThePartsAndChangeSuiteShowsOneOfEachKind()
	{
		Scene scene = Game.FirstLaunch();
		scr_Selector male = scene.male, female = scene.female;
		Game.Press(male, "Assign Inspector");
		Game.Press(female, "Assign Inspector");
		// Assign Inspector fills the lists from the scene's parts: 3 suits and 4 heads for the
		// male, and the female's four lists of trousers and skirts. Every head must carry the
		// MaleHead tag.
		Assert.Equal(new[] { 3, 4 }, new[] { male.Suits.Count, male.Heads.Count });
		Assert.Equal(new[] { 3, 2, 3, 2 }, new[] { female.SuitTrousers.Count, female.SkinTrousers.Count, female.SuitSkirts.Count, female.SkinSkirts.Count });
		Assert.All(male.Heads, head => Assert.Equal("MaleHead", head.tag));

		Game.Press(male, "ChangeSuite");
		Assert.Single(Shown(male.Suits));
		Assert.Single(Shown(male.Heads));

		// For each of seeds 0 to 3 the female wears either trousers or a skirt, with exactly one
		// suit and one skin of that kind and none of the other.
		for (int seed = 0; seed < 4; seed++)
		{
			female.customRandomSeed = seed;
			Game.Press(female, "ChangeSuite");
			bool trousers = Shown(female.SuitTrousers).Any();
			Assert.Single(Shown(trousers ? female.SuitTrousers : female.SuitSkirts));
			Assert.Single(Shown(trousers ? female.SkinTrousers : female.SkinSkirts));
			Assert.Empty(Shown(trousers ? female.SuitSkirts : female.SuitTrousers));
			Assert.Empty(Shown(trousers ? female.SkinSkirts : female.SkinTrousers));
		}
	}

	[Fact]
	public void TheSameSeedGivesTheSameOutfitAndTheSharedRandomSequenceIsKept()
	{
		Scene scene = Game.FirstLaunch();
		scr_Selector male = scene.male;
		Game.Press(male, "Assign Inspector");
		List<GameObject> parts = male.Suits.Concat(male.Heads).ToList();
		// ChangeSuite must restore UnityEngine.Random's state, so seeding an outfit leaves the
		// shared random sequence where it was.
		UnityEngine.Random.State before = UnityEngine.Random.state;
		Game.Press(male, "ChangeSuite");
		Assert.Equal(before, UnityEngine.Random.state);
		List<GameObject> outfit = Shown(parts);

		HashSet<string> outfits = new HashSet<string>();
		// Each press picks a new seed in 0 to 9999; ten presses must give at least two different
		// outfits.
		for (int i = 0; i < 10; i++)
		{
			Game.Press(male, "ChangeRandom OutFit");
			Assert.InRange(male.customRandomSeed, 0, 9999);
			outfits.Add(string.Join(",", Shown(parts).Select(p => p.name)));
		}
		Assert.True(outfits.Count > 1);

		// Seed 500 must reproduce the outfit from the first ChangeSuite, which used the seed the
		// scene starts with.
		male.customRandomSeed = 500;
		Game.Press(male, "ChangeSuite");
		Assert.Equal(outfit, Shown(parts));
	}

}
