// The game's levels, built in code from the project's real classes in place of the Unity scenes,
// which are not in the project.
using System;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Levels = { "GUI", "Loading", "Scene22", "Scene5", "Scene4", "Scene3", "Scene 1", "AdShow", "1stlevel", "2ndlevel", "3rdlevel", "4thlevel", "5thlevel" };
	/// <summary>The finish-line script that the race tracks carry: LevelEndScript, LevelEndScript2
	/// or LevelEndScript3.</summary>
	public static Type Finish = typeof(LevelEndScript);

	public static void Build(string level)
	{
		if (level == "GUI")
			Add(new GameObject("Menu"), typeof(MainMenu));
		else if (level == "Loading")
			Add(new GameObject("Loading"), typeof(LoadingScreen));
		else if (level == "AdShow")
		{
			// Stand-in for the ad scene, which is not in the project.
			Engine.Out("ad: AdShow scene shows an ad");
			Application.LoadLevel("GUI");
		}
		else if (level.StartsWith("Scene"))
			Track();
		else
			Bus();
	}

	/// <summary>Adds the script and gives each of its texture fields a texture named after the
	/// field, as the scene would.</summary>
	static Component Add(GameObject target, Type script)
	{
		var component = target.AddComponent(script);
		foreach (var field in script.GetFields())
			if (typeof(Texture).IsAssignableFrom(field.FieldType))
				field.SetValue(component, new Texture2D { name = field.Name });
		return component;
	}

	static GameObject Part(string name, GameObject parent = null, bool trigger = false)
	{
		var part = new GameObject(name);
		part.transform.parent = parent?.transform;
		part.AddComponent<Collider>().isTrigger = trigger;
		return part;
	}

	static void Track()
	{
		var finishLine = Part("FinishLine", null, true);
		finishLine.AddComponent<GUIText>();
		Add(finishLine, Finish);
		var car = new GameObject("PlayerCar") { tag = "Cars" };
		car.AddComponent<Rigidbody>();
		car.AddComponent<GUIText>();
		Add(car, typeof(CarPositionScript3));
		Part("Car_Body_LOD11", car);
		Part("coll", car);
		for (var i = 1; i <= 3; i++)
			Part("Car_Body_LOD0", new GameObject("Rival" + i) { tag = "Cars" });
		foreach (var marker in new[] { "1car1", "1car2", "2car1", "2car2", "3car1", "3car2", "Cube" })
			Part(marker);
		Part("BackCollider").AddComponent<Blockreverse>();
		Part("ReverseTrigger", null, true).AddComponent<BlockReverseTriggerOn>();
	}

	static void Bus()
	{
		var bus = new GameObject("bus");
		bus.AddComponent<Rigidbody>();
		var control = (buscontrol)Add(bus, typeof(buscontrol));
		control.sound = bus.AddComponent<AudioSource>();
		control.maxTorque = 100;
		foreach (var wheel in new[] { "wheelFL", "wheelFR", "wheelRL", "wheelRR" })
		{
			var collider = new GameObject(wheel).AddComponent<WheelCollider>();
			collider.transform.parent = bus.transform;
			typeof(buscontrol).GetField(wheel).SetValue(control, collider);
			typeof(buscontrol).GetField(wheel + "Trans").SetValue(control, collider.transform);
		}
		control.brakeLights = new GameObject("brakeLights");
		control.brakeLights.transform.parent = bus.transform;
		control.interst = new GameObject("interstitial");
		foreach (var trigger in new[] { "finish", "finish1", "finish2", "finish3", "finish4", "belowGround" })
			Part(trigger, null, true);
	}
}
