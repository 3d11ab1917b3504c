/*
 * Plays the road in TimeMode: magnet pickup and duration, tile spawning, close passes, and how
 * traffic and props move. Tests place the car or traffic directly with Move and Translate, then
 * play frames and read tags, names, scores and positions. TakeMagnet is shared by both magnet
 * tests. Collector depends on the child order that Scenes gives the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadTests : GameTest
{
	// Touches the first magnet, drives 10 m on, and lets it fly after the car until it is taken.
	static GameObject TakeMagnet()
	{
		// The first coins and magnet appear 1.0 s after loading, so 1.1 s gives them time. The car
		// touches the magnet and then goes 10 m on. After one frame the magnet has closed 4 of
		// those 10 m, leaving about 6. It is taken only on the third frame.
		Load("TimeMode");
		Scenes.Run(1.1f);
		GameObject magnet = GameObject.FindGameObjectWithTag("Magnet");
		Move(Player, magnet.transform.position.x, magnet.transform.position.z);
		Host.Frame(0.1f);
		Player.transform.Translate(0, 0, 10);
		Host.Frame(0.1f);
		Assert.Equal(6, Vector3.Distance(magnet.transform.position, Player.transform.position), 1);
		Assert.False(StaticVariables.MagnetON);
		Host.Frame(0.1f);
		return magnet;
	}

	/// <summary>
	/// Child 8 is MagnetCollector in Scenes' list of player parts.
	/// </summary>
	static BoxCollider Collector => Player.transform.GetChild(8).GetComponent<BoxCollider>();

	[Fact]
	public void Job17_Magnet_FliesToTheCarAndThenPullsTouchedCoins()
	{
		GameObject magnet = TakeMagnet();
		Assert.True(StaticVariables.MagnetON);
		Assert.DoesNotContain(magnet, GameObject.FindGameObjectsWithTag("Magnet"));
		Assert.NotNull(GameObject.Find("MagnetBar"));
		Assert.True(Collector.enabled);
		GameObject coin = GameObject.FindGameObjectsWithTag("Item")[0];
		// The coin is 4 m beside the car, inside the collector's 12 m box, which reaches 6 m each
		// way. At Speed 40 a CoinMove covers 4 m in a 0.1 s frame. Within 1 m it adds Points and
		// is destroyed, so 0.3 s is plenty.
		Move(Player, coin.transform.position.x + 4, coin.transform.position.z);
		Scenes.Run(0.3f);
		Assert.DoesNotContain(coin, GameObject.FindGameObjectsWithTag("Item"));
		Assert.True(StaticVariables.Score >= Player.GetComponent<CarCollisionManagerTimeMode>().Points);
	}

	[Fact]
	public void Magnet_LastsFifteenSecondsWhileItsBarDrains()
	{
		// The bar is half drained at 7.5 s. At 15 s the magnet is off and the bar is inactive, so
		// Find returns null. The collector is disabled and the fill is back at 1.
		TakeMagnet();
		Image bar = Get<Image>("MagnetBar");
		Scenes.Run(7.5f);
		Assert.Equal(0.5f, bar.fillAmount, 1);
		Scenes.Run(7.5f);
		Assert.False(StaticVariables.MagnetON);
		Assert.Null(GameObject.Find("MagnetBar"));
		Assert.False(Collector.enabled);
		Assert.Equal(1, bar.fillAmount);
	}

	[Fact]
	public void Job18_RoadTiles_SpawnAheadOnceAFrameWithCoinsMagnetsAndTraffic()
	{
		Load("TimeMode");
		// The hidden prefab's Env isn't found. The built tile's Env is at 100 − 90 = 10. A tile
		// placed at its TileEnd puts its own Env at 100 + 10 = 110.
		GameObject[] envs = GameObject.FindGameObjectsWithTag("Env");
		Assert.Equal(2, envs.Length);
		Assert.Equal(110, envs[1].transform.position.z);
		RandomTile tile = Get<RandomTile>("TileEnd");
		Scenes.Run(0.8f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
		Scenes.Run(0.1f);
		// Coin sets are told apart by their parent's position. Each must sit on one of the tile's
		// coin points.
		Vector3[] sets = GameObject.FindGameObjectsWithTag("Item").Select(c => c.transform.parent.position).Distinct().ToArray();
		Assert.Equal(2, sets.Length);
		Assert.All(sets, p => Assert.Contains(tile.coinPoints, point => point.position.Equals(p)));
		Assert.Equal(tile.MagnetPoints[0].position, GameObject.FindGameObjectWithTag("Magnet").transform.parent.position);

		Collector.enabled = true;
		// Driving into the Env at z 110 must add a third tile.
		Move(Player, 0, 110);
		Host.Frame(0.1f);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Env").Length);

		tile.TrafficInstantiate();
		// Traffic vehicles keep the default tag, so they are picked out by name. Point 15 is lane
		// 15 % 4 = 3 at z 6 × 15 + 4 = 94 on its tile.
		GameObject[] vehicles = GameObject.FindGameObjectsWithTag("Untagged").Where(go => go.name == "TrafficVehicle").ToArray();
		Assert.Equal(16, vehicles.Length);
		Assert.Equal(tile.TrafficPoints[15].position, vehicles[15].transform.position);
	}

	[Fact]
	public void Job19_ClosePasses_CountThePlayerBesideATrafficCar()
	{
		Load("TimeMode");
		GameObject traffic = GameObject.Find("TrafficCar");
		for (int frame = 1; frame <= 11; frame++)
		{
			// Holding the car 2.5 m beside the traffic car counts one pass for ten frames. The
			// second pass counts on the eleventh frame. Two passes give 20 points.
			Move(Player, traffic.transform.position.x - 2.5f, traffic.transform.position.z);
			Host.Frame(0.1f);
			Assert.Equal(frame < 11 ? 1 : 2, StaticVariables.CloserViewCount);
		}
		Assert.Equal(20, StaticVariables.Score);
		Assert.Equal("1", TextOf("CloserViewText"));

		GameObject parked = GameObject.Find("ParkedCar");
		// A pass 1.9 m from the parked car adds 10 points. Staying beside it adds 10 more only
		// once 10 s have passed: nothing at 9.8 s, 40 at 10.0 s.
		Move(Player, parked.transform.position.x + 1.9f, parked.transform.position.z);
		Host.Frame(0.1f);
		Assert.Equal(30, StaticVariables.Score);
		Scenes.Run(9.8f);
		Assert.Equal(30, StaticVariables.Score);
		Scenes.Run(0.2f);
		Assert.Equal(40, StaticVariables.Score);
	}

	[Fact]
	public void Job20_TrafficAndProps_MoveStopAndBlink()
	{
		Load("TimeMode");
		GameObject traffic = GameObject.Find("TrafficCar");
		GameObject lights = Player.transform.GetChild(0).gameObject;
		// By the end of the load frame NewPosition has moved the tanker from 7265 to 7265 − 7165 =
		// 100.
		Assert.Equal(7265 - 7165, GameObject.Find("Tanker").transform.position.z);
		// The headlights are on at 0.4 s, off at 0.5 s and on again at 1.0 s.
		Scenes.Run(0.3f);
		Assert.True(lights.activeSelf);
		Host.Frame(0.1f);
		Assert.False(lights.activeSelf);
		Scenes.Run(0.5f);
		Assert.True(lights.activeSelf);
		Assert.Equal(49, traffic.transform.position.z, 3);
		Assert.Equal(5, GameObject.Find("csr").transform.position.z, 3);

		Move(traffic, traffic.transform.position.x, 98);
		Scenes.Run(0.2f);
		Assert.Equal(99.3f, traffic.transform.position.z, 3);
		Move(traffic, traffic.transform.position.x, 104);
		Scenes.Run(0.2f);
		Assert.Equal(105.3f, traffic.transform.position.z, 3);

		// A trigger named stopVehicle on the traffic car halts it. Moving the trigger 50 m aside
		// lets it go on.
		GameObject stop = new GameObject("stopVehicle", typeof(BoxCollider));
		stop.GetComponent<BoxCollider>().isTrigger = true;
		stop.transform.position = traffic.transform.position;
		Scenes.Run(0.3f);
		float stopped = traffic.transform.position.z;
		Scenes.Run(0.3f);
		Assert.Equal(stopped, traffic.transform.position.z);
		Move(stop, 50, 0);
		Scenes.Run(0.2f);
		Assert.Equal(stopped + 1, traffic.transform.position.z, 3);

		// Half a metre before the last path point, one frame wraps currentPoint back to 0.
		Move(traffic, traffic.transform.position.x, 399.5f);
		Host.Frame(0.1f);
		Assert.Equal(0, traffic.GetComponent<pathFollower>().currentPoint);
	}
}
