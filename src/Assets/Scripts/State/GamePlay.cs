/*
 * Spawns the selected car when the scene starts, hands it to SpawnParent and GameMgr, and runs
 * GameMgr's per-frame update; a top banner ad shows on start and hides on destroy.
 */
using UnityEngine;
using PreviewLabs;

public class GamePlay : MonoBehaviour {
    public static GamePlay Instance;

    public SpawnParent spawnParent;

    public Sprite[] sprites;

    private void Start() {
        Instance = this;
        GameMgr.Instance.over = false;
        // The prefab is looked up by the selected car's name and placed at this object's position
        // and rotation.
        GameObject gameObject = Instantiate(ResManager.Instance.LoadPrefab(CarManager.Instance.currentCar.name), transform.position, transform.rotation) as GameObject;
        spawnParent.play = gameObject;
        GameMgr.Instance.lineCarControl = gameObject.GetComponent<LineCarControl>();
        GameMgr.Instance.InitPlayer();
        spawnParent.player = GameMgr.Instance.lineCarControl;
        SetManager.Instance.audioList.Add(GameMgr.Instance.lineCarControl.lineCarAudio.source);
        Mad.Instance.ShowBanner(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER);
    }

    private void OnDestroy() {
        Mad.Instance.HideBanner();
    }

    private void Update() {
        GameMgr.Instance.GameUpdate();
    }
}
