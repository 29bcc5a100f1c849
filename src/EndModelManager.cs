/*
 * Shows a crying display model of the current gun at the end of a round and removes it again. Show
 * loads the gun's prefab from Models(Show) under Camera/Root, fires the Cry trigger, and applies
 * the selected body skin without effects and the cry face with effects. Remove destroys the last
 * shown model.
 */
using UnityEngine;

public class EndModelManager : MonoBehaviour
{

    GameObject model;

    Transform root;

    void Awake()
    {
        Instance = this;

        root = transform.Find("Camera/Root");
    }

    public static EndModelManager Instance;
    public void Show(DBGun gun)
    {
        model = Create(gun);
        if (model != null)
        {
            ModelShow modelShow = model.GetComponent<ModelShow>();
            modelShow.Play(ModelShow.AnimationType.Cry);

            modelShow.ChangeSkin(ModelManager.Instance.GetDefaultBodyTexture(gun.id), false);
            modelShow.ChangeFace(ModelManager.Instance.GetCryFaceTexture(), true);
        }
    }

    GameObject Create(DBGun gun)
    {
        GameObject obj = Instantiate(Resources.Load("Models(Show)/" + gun.prefab)) as GameObject;
        GameUtils.SetParent(obj, root);
        return obj;
    }

    public void Remove()
    {
        if (model != null) { Destroy(model); }
    }

}
