/*
 * Builds the background stage for a puzzle: when JigsawModel marks the puzzle as animated, it
 * creates the "live" prefab from the live bundle under this object. It then hands the instance to
 * a Director component added here.
 */
using UnityEngine;


public class BackStageManager : MonoBehaviour {


    private Sprite _imgBackground;
    private GameObject _objAnm;
    private void Awake()
    {
        InitStage();
    }

	
    private void OnDestroy()
    {
        DisposeStage();
	}

    private void InitStage()
    {
        // Non-animated puzzles create nothing here, so no Director is added.
        if (JigsawModel.inst.isAnm)
        {
            GameObject prefab = TexPool.inst.liveBundle.LoadAsset<GameObject>("live");
            _objAnm = Instantiate(prefab);
            _objAnm.transform.parent = transform;
            gameObject.AddComponent<Director>().Init(_objAnm);
            
        }
    }

    private void DisposeStage()
    {
    }
}
