/*
 * Shows a preview of a runner with an optional vehicle, up to two pets and a rune stone badge.
 * Init stores the choices and falls back to "CHAR1", or to no vehicle, when PlayerInfo reports
 * them as not enabled. RefreshDisplay loads the sprites and then calls SetDisplayCharacterMotion,
 * which stores the motion and fps in fields. Update reads those fields on every frame to keep each
 * sprite at the stored fps and, while a vehicle is shown, to hold the rider's deco on "boarding".
 * Init has to run before RefreshDisplay, since RefreshDisplay reads only the stored fields.
 */
using UnityEngine;

public class CharacterPerview : MonoBehaviour
{
	public Player displayPlayer;
	public Vehicle displayVehicle;
	public PetLand displayPetLand;
	public PetSky displayPetSky;

	public UISprite pnlRuneStone;
	public UISprite pnlRuneStoneBack;

	private string _charType;
	private int _decoLevel;

	private string _vehicle = string.Empty;
	private int _vehicleDecoLevel;
	private int _vehicleEvolutionLevel;

	private string _runeStone;
	/// <summary>
	/// Update compares this against the live player and vehicle fps, and puts every sprite back to
	/// it when either one differs.
	/// </summary>
	private int fps = 20;
	private string motion = "run";

	private PetData _petData;
	private PetData _petData2;
	public int delayCount;
	public bool isFpsSet;

	public void Init(string charType_p, int decoLv, string vehicle_p, int vehicleDecoLv_p, int evolutionLevel_p, PetData petData_p, PetData petData2_p, string runeStone_p)
	{
		_charType = charType_p;
		_decoLevel = decoLv;

		_vehicle = vehicle_p;
		_vehicleDecoLevel = vehicleDecoLv_p;
		_vehicleEvolutionLevel = evolutionLevel_p;

		_petData = petData_p;
		_petData2 = petData2_p;

		_runeStone = runeStone_p;

		// check vehicle, char enable or disable
		if (!PlayerInfo.GetInstance().IsEnableChar(_charType))
			_charType = "CHAR1";

		if (!PlayerInfo.GetInstance().IsEnableVehicle(_vehicle))
		{
			_vehicle = string.Empty;
			_vehicleDecoLevel = 0;
			_vehicleEvolutionLevel = 0;
		}
	}
	
	public void RefreshDisplay()
	{
		// character
		string charCode = _charType;
		// An empty vehicle code means the runner is shown on foot with the "run" sheet; any other
		// code loads the "boarding" sheet.
		if (_vehicle == string.Empty)
		{
			ResourceManager.GetInstance().GetRunnerSprite(charCode, displayPlayer.ani, "run", false);
		}
		else
		{
			ResourceManager.GetInstance().GetRunnerSprite(charCode, displayPlayer.ani, "boarding", false);
		}
		
		// decorator
		if (_decoLevel > 0)
		{
			displayPlayer.deco0.gameObject.SetActive(true);
			// Deco levels start at 1 here, and level 0 means no deco, so level 2 loads deco index
			// 1.
			ResourceManager.GetInstance().GetRunnerDecoSprite(charCode, _decoLevel - 1, displayPlayer.deco0.ani, false);
		}
		else
		{
			displayPlayer.deco0.gameObject.SetActive(false);
		}

		// If the chosen sheet did not load, the preview falls back to "CHAR1" and drops the deco.
		if (displayPlayer.ani.anim == null)
		{
			ResourceManager.GetInstance().GetRunnerSprite("CHAR1", displayPlayer.ani, false);
			_decoLevel = 0;
			displayPlayer.deco0.gameObject.SetActive(false);
		}

		if (string.IsNullOrEmpty(_runeStone))
		{
			pnlRuneStone.gameObject.SetActive(false);
			pnlRuneStoneBack.gameObject.SetActive(false);
		}
		else
		{
			pnlRuneStone.gameObject.SetActive(true);
			pnlRuneStone.spriteName = _runeStone;
			pnlRuneStone.MakePixelPerfect();
			pnlRuneStoneBack.gameObject.SetActive(true);
		}

		SetDisplayCharacterMotion("run", 20);

		// pets
		delayCount = 0;
		// Both pet views are hidden first, so only the kinds found in the pet data show.
		displayPetLand.gameObject.SetActive(false);
		displayPetSky.gameObject.SetActive(false);

		if (_petData != null)
		{
			if (_petData.isSky)
			{
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData.code);

				displayPetSky.ani.Play("run", 0);
				if( displayPetSky.ani.CurrentClip != null )
					displayPetSky.ani.CurrentClip.fps = 20;
				if( _petData.isMotionAni )
				{
					displayPetSky.animation.Play("pet_sky");
				}
				else
				{
					displayPetSky.animation.Play("stop");
				}
			}
			else
			{
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData.code);

				displayPetLand.ani.Play("run", 0);
				if( displayPetLand.ani.CurrentClip != null )
					displayPetLand.ani.CurrentClip.fps = 20;
			}
		}

		// The second pet is applied after the first, so when both are sky pets, or both land pets,
		// the second one replaces the first on the same view.
		if (_petData2 != null)
		{
			if (_petData2.isSky)
			{
				displayPetSky.gameObject.SetActive(true);
				displayPetSky.ChangeAnimation(_petData2.code);

				displayPetSky.ani.Play("run", 0);
				if( displayPetSky.ani.CurrentClip != null )
					displayPetSky.ani.CurrentClip.fps = 20;
				if( _petData2.isMotionAni )
				{
					displayPetSky.animation.Play("pet_sky");
				}
				else
				{
					displayPetSky.animation.Play("stop");
				}
			}
			else
			{
				displayPetLand.gameObject.SetActive(true);
				displayPetLand.ChangeAnimation(_petData2.code);

				displayPetLand.ani.Play("run", 0);
				if( displayPetLand.ani.CurrentClip != null )
					displayPetLand.ani.CurrentClip.fps = 20;
			}
		}
	}

	/// <summary>
	/// Stores the motion and fps for Update, then starts them on whichever parts are visible.
	/// </summary>
	public void SetDisplayCharacterMotion(string motion_p, int fps_p)
	{
		fps = fps_p;
		motion = motion_p;
		if (_vehicle == string.Empty)
		{
			displayPlayer.ani.Play(motion_p, 0);
			displayPlayer.ani.SetFPS(fps);

			
			if (_decoLevel > 0)
			{
				displayPlayer.deco0.gameObject.SetActive(true);
				displayPlayer.deco0.ani.Play(motion_p, 0);
				// The empty catch lets a deco with no current clip go on without its fps being
				// set.
				try
				{
					displayPlayer.deco0.ani.CurrentClip.fps = fps_p;
				}
				catch {}
			}
			else
			{
				displayPlayer.deco0.gameObject.SetActive(false);
			}
			displayVehicle.gameObject.SetActive(false);
		}
		else
		{
			displayVehicle.gameObject.SetActive(true);
			// While riding, the rider and deco always play "boarding", whatever motion is passed;
			// only the vehicle parts take motion_p.
			displayPlayer.ani.Play("boarding");
			displayPlayer.deco0.ani.Play("boarding");
			
			if (_decoLevel > 0)
			{
				displayPlayer.deco0.gameObject.SetActive(true);
			}
			else
			{
				displayPlayer.deco0.gameObject.SetActive(false);
			}

			displayPlayer.SetVehiclePositions(_vehicle);

			// vehicle wing, decowing
			displayVehicle.SetPreLoad();
			displayVehicle.Init(_vehicle, _vehicleDecoLevel, _vehicleEvolutionLevel);
	
			// If the vehicle sheet did not load, it is rebuilt as "RIDE1" with deco and evolution
			// levels of 0, and those values stay in the fields.
			if (displayVehicle.ani.anim == null)
			{
				_vehicle = "RIDE1";
				_vehicleDecoLevel = 0;
				_vehicleEvolutionLevel = 0;
				displayVehicle.Init(_vehicle, _vehicleDecoLevel, _vehicleEvolutionLevel);
			}
			
			// wing
			if (displayVehicle.isWing)
			{
				displayVehicle.wing.gameObject.SetActive(true);
				displayVehicle.wing.ani.Play(motion_p, 0);
				if( displayVehicle.wing.ani.CurrentClip != null )
					displayVehicle.wing.ani.CurrentClip.fps = fps_p;
			}
			else
			{
				displayVehicle.wing.gameObject.SetActive(false);
			}
			
			// wingdeco
			if (displayVehicle.isWingDeco)
			{
				displayVehicle.decowing.gameObject.SetActive(true);
				displayVehicle.decowing.ani.Play(motion_p, 0 );
				if( displayVehicle.decowing.ani.CurrentClip != null )
					displayVehicle.decowing.ani.CurrentClip.fps = fps_p;
			}
			else
			{
				displayVehicle.decowing.gameObject.SetActive(false);
			}
			
			displayVehicle.ani.Play(motion_p, 0);

			// A vehicle with no current clip is logged here instead of stopping the rest of the
			// setup.
			try
			{displayVehicle.ani.CurrentClip.fps = fps_p;}
			catch {Debug.LogError("VEHICLE SPRITE NULL");}
			
			// Only the deco slots that Init left active are started, and they are read as slots 0
			// to 2.
			if (displayVehicle.decos[0].gameObject.activeSelf)
			{
				displayVehicle.decos[0].ani.Play(motion_p, 0);
				displayVehicle.decos[0].ani.CurrentClip.fps = fps_p;
			}
			if (displayVehicle.decos[1].gameObject.activeSelf)
			{
				displayVehicle.decos[1].ani.Play(motion_p, 0);
				displayVehicle.decos[1].ani.CurrentClip.fps = fps_p;
			}
			if (displayVehicle.decos[2].gameObject.activeSelf)
			{
				displayVehicle.decos[2].ani.Play(motion_p, 0);
				displayVehicle.decos[2].ani.CurrentClip.fps = fps_p;
			}
		}
	}

	/// <summary>
	/// Waits in steps of 0.1 s until something else sets isFpsSet to true.
	/// </summary>
	private System.Collections.IEnumerator PlayForDelay()
	{
		isFpsSet = false;

		while (!isFpsSet)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	void Update()
	{
		// While riding, the rider's position is adjusted every frame, and the deco is put back on
		// "boarding" whenever another clip has taken over.
		if( _vehicle != string.Empty )
		{
			displayPlayer.UpdateVehicleMarginPos();
			
			if (displayPlayer.deco0.ani.CurrentClip != null)
			{
				if( displayPlayer.deco0.ani.CurrentClip.name != "boarding" )
				{
					displayPlayer.deco0.ani.Play("boarding");
				}
			}
		}
	
		// The resync also sets the fps of parts that are hidden, so a part that is shown later
		// already runs at the stored rate.
		if(displayPlayer.ani.GetFPS() != fps || displayVehicle.ani.GetFPS() != fps)
		{	
			displayPlayer.ani.SetFPS(fps);
			displayPlayer.deco0.ani.SetFPS(fps);
			
			displayVehicle.ani.SetFPS(fps);
			displayVehicle.decos[0].ani.SetFPS(fps);
			displayVehicle.decos[1].ani.SetFPS(fps);
			displayVehicle.decos[2].ani.SetFPS(fps);
			displayVehicle.wing.ani.SetFPS(fps);
			displayVehicle.decowing.ani.SetFPS(fps);
		}
	}
}
