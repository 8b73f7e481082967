/*
 * Drives the garage's bike preview. On start it restores the last saved body and rider. Each
 * selection rebuilds the model through builderAll, and body changes are also passed to GarageRoot
 * for pricing. The Swap methods turn a position in the asset database's order into an asset id.
 */
using UnityEngine;

public class GaragePoint : Singleton<GaragePoint> {
	public BuilderAll builderAll;

	void Start () {
		SelectBody (Singleton<MnAssets>.ins.assetSave.lastBody);
		SelectRider (Singleton<MnAssets>.ins.assetSave.lastRider);
	}

	public void SelectBody (byte id) {
		builderAll.BuildMotor (id);
		Singleton<GarageRoot>.ins.ChangeBody (id);
	}
	
	public void SwapBody (int value) {
		byte id = Singleton<MnAssets>.ins.dbBodies.GetByOrder (value).id;
		SelectBody(id);
	}

	public void SelectRider (byte id) {
		builderAll.BuildRider (id);
		// Rebuilds the whole model once the rider is replaced.
		builderAll.BuildAll ();
	}

	public void SwapRider (int value) {
		byte id = Singleton<MnAssets>.ins.dbRiders.GetByOrder (value).id;
		SelectRider (id);
	}
}
