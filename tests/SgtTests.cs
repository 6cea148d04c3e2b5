/*
 * Tests the Sgt components on the engine's fixed 0.02 s frames. Each test builds objects with
 * Scenes.Make, adds components, advances time with Seconds or Frame, and then checks positions,
 * velocities, spawned objects or GUI scene changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SgtTests : Play
{
	[Fact]
	public void ReceiversAccelerateTowardEnabledSourcesByMassOverDistanceSquared()
	{
		var source = Scenes.Make("Star").AddComponent<SgtGravitySource>();
		source.transform.position = new Vector3(10, 0, 0);
		var receiver = Scenes.Make("Ship").AddComponent<SgtGravityReceiver>();
		var still = Scenes.Make("Core").AddComponent<SgtGravityReceiver>();
		still.transform.position = source.transform.position;
		Seconds(1);
		var pull = receiver.GetComponent<Rigidbody>().velocity;
		// The receiver sits 10 units from the source, so the squared distance is 100. The asserted
		// x velocity is 100 / 100 × 0.02 = 0.02.
		Assert.Equal(100 / 100f * 0.02f, pull.x, 3);
		Assert.Equal((0f, 0f), (pull.y, pull.z));
		// A receiver at the source's own position must get no pull at all, not an undefined one.
		Assert.Equal(Vector3.zero, still.GetComponent<Rigidbody>().velocity);

		source.enabled = false;
		Seconds(1);
		// Once the source is disabled, the velocity stays exactly where it was.
		Assert.Equal(pull, receiver.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void MoversMoveSpinOrbitAndFollowKeys()
	{
		var mover = Scenes.Make("Mover").AddComponent<SgtMove>();
		mover.transform.rotation = Quaternion.Euler(0, 90, 0);
		mover.Speed = new Vector3(0, 0, 2);
		var spinner = Scenes.Make("Spinner").AddComponent<SgtRotate>();
		var orbit = Scenes.Make("Moon").AddComponent<SgtSimpleOrbit>();
		orbit.Radius = 2;
		orbit.Oblateness = 0.5f;
		orbit.DegreesPerSecond = 90;
		Seconds(1);
		// Speed is applied along the mover's own axes, so local z at a 90° yaw ends up as world x:
		// 2 units in one second.
		Assert.Equal(new Vector3(2, 0, 0), mover.transform.position);
		Assert.Equal(100f, spinner.transform.localEulerAngles.y, 2);
		Assert.Equal(new Vector3(2, 0, 0), orbit.transform.localPosition);
		Seconds(1);
		// With Radius 2 and Oblateness 0.5, the asserted z offset is -1, half the x radius.
		Assert.Equal(new Vector3(0, 0, -1), orbit.transform.localPosition);

		var keys = Scenes.Make("Keys").AddComponent<SgtKeyboardMove>();
		keys.Require = KeyCode.E;
		Frame();
		Engine.SetAxis("Vertical", 1);
		Seconds(1);
		// While the required key E is up, the held axis must not move the object.
		Assert.Equal(Vector3.zero, keys.transform.position);
		Engine.SetKey(KeyCode.E, true);
		Seconds(1);
		Engine.SetKey(KeyCode.E, false);
		// Just after E is released, z lies short of 1.
		Assert.InRange(keys.transform.position.z, 0.5f, 0.99f);
		Seconds(2);
		// Two more seconds later, z has settled at 1.
		Assert.Equal(1f, keys.transform.position.z, 2);
		keys.Require = KeyCode.None;
		Seconds(1);
		// With Require cleared, the axis alone moves the object again.
		Assert.True(keys.transform.position.z > 1.5f);
	}

	[Fact]
	public void SpawnBombPlacesABombThatShrinksItsWellAndRemovesIt()
	{
		var bombs = Scenes.Make("Bombs").AddComponent<SgtSpacetimeBombs>();
		var spacetime = Scenes.Make("Spacetime").AddComponent<SgtSpacetime>();
		var prefab = Scenes.Prefab("Bomb");
		var bomb = prefab.AddComponent<SgtSpacetimeBomb>();
		bomb.Well = prefab.AddComponent<SgtSpacetimeWell>();
		bomb.Radius = 2;
		bomb.ShrinkSpeed = 1;
		Frame();
		// A click without a prefab, and then one without a Spacetime, must place no bomb.
		Engine.Click("Spawn Bomb");
		Frame();
		bombs.BombPrefab = prefab;
		Engine.Click("Spawn Bomb");
		Frame();
		Assert.Null(Object.FindObjectOfType<SgtSpacetimeBomb>());

		bombs.Spacetime = spacetime;
		Engine.Click("Spawn Bomb");
		Frame();
		var placed = Object.FindObjectOfType<SgtSpacetimeBomb>();
		Assert.Equal(bombs.transform, placed.transform.parent);
		Assert.InRange(placed.transform.localPosition.x, -5f, 5f);
		Seconds(1);
		var well = Assert.Single(spacetime.Wells);
		Assert.Same(placed.Well, well);
		// The well starts at radius 2 and shrinks by 1 per second, so it is about 1 after one
		// second.
		Assert.InRange(well.Radius, 0.9f, 1.1f);
		Seconds(1.1f);
		// After about 2.1 s in total, the bomb is destroyed and its well leaves Wells.
		Assert.True(placed == null);
		Assert.Empty(spacetime.Wells);
	}

	[Fact]
	public void DemoGuiShowsFpsAndWrapsPrevAndNextAndDepthModeFollows()
	{
		for (int i = 0; i < 3; i++) Engine.AddScene(i, "Demo" + i, () => Scenes.Make("Gui").AddComponent<SgtDemoGui>());
		SceneManager.LoadScene(0);
		Frame();
		Seconds(1.1f);
		// At 0.02 s per frame, the counter must read 50 after a little over a second.
		Assert.Contains(Engine.Drawn, d => d.text == "FPS: 50");
		Engine.Click("Prev");
		Frame();
		// Prev from scene 0 wraps to the last scene, 2. Next from scene 2 wraps back to 0.
		Assert.Equal(2, Application.loadedLevel);
		Frame();
		Engine.Click("Next");
		Frame();
		Assert.Equal(0, Application.loadedLevel);
		Frame();
		Engine.Click("Next");
		Frame();
		Frame();
		var gui = Object.FindObjectOfType<SgtDemoGui>();
		Engine.Click("Reload");
		Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(gui == null);

		var depth = Scenes.Make("Camera").AddComponent<SgtDepthTextureMode>();
		depth.DepthMode = DepthTextureMode.Depth;
		Frame();
		// The chosen depth mode is copied to the camera on the next frame, and changes follow.
		Assert.Equal(DepthTextureMode.Depth, depth.GetComponent<Camera>().depthTextureMode);
		depth.DepthMode = DepthTextureMode.DepthNormals;
		Frame();
		Assert.Equal(DepthTextureMode.DepthNormals, depth.GetComponent<Camera>().depthTextureMode);
	}
}
