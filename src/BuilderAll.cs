/*
 * Keeps the selected body and rider ids for a vehicle and rebuilds their visuals through
 * BuilderBody and BuilderRider. BuildData only copies the ids, and BuildAll applies them.
 * BuildMotor applies the current rider again after replacing the body. This matters because
 * BuilderRider registers itself with this component in its Awake, so the rider builder in use can
 * change when the body is swapped.
 */
using UnityEngine;
using System.Collections;

public class BuilderAll : MonoBehaviour {
    public byte motor;
    public byte rider;
    public BuilderBody builderBody;
    public BuilderRider builderRider;
    public FloatingWorld floatingWorld;

    public void BuildData(BuilderData builderData) {
        motor = builderData.body;
        rider = builderData.rider;
    }

    public void BuildMotor(byte id) {
        AssetMainM asset = Singleton<MnAssets>.ins.dbBodies.GetByID (id);
        // When no asset comes back for the id, the stored id and the current visuals stay
        // unchanged.
        if (!asset) {
            return;
        }

        motor = id;
        builderBody.BuildBody (asset);
        BuildRider (rider);
    }

    public void BuildRider(byte id) {
        AssetMainM asset = Singleton<MnAssets>.ins.dbRiders.GetByID (id);
        if (!asset) {
            return;
        }

        rider = id;
        builderRider.BuildRider (asset);
    }

    public void BuildAll() {
        BuildMotor (motor);
        BuildRider (rider);
    }

    /// <summary>
    /// Coroutine: after 0.1 s it hides floatingWorld for the local client's index and shows it,
    /// with the opponentAvatarS sprite, for any other index; outside a race it does nothing.
    /// </summary>
    public IEnumerator BuildAvatar(int index) {
        yield return new WaitForSeconds (0.1f);

        if (Singleton<MnRace>.ins) {
            if (index == SingletonP<MnClient>.ins.myIndex) {
                floatingWorld.gameObject.SetActive (false);
            } else {
                floatingWorld.gameObject.SetActive (true);
                floatingWorld.floatingUI.sprite.sprite2D = Singleton<MnRoom>.ins.opponentAvatarS;
            }

        }

        yield return null;
    }
}
