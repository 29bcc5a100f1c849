/*
 * Owns the menu's display models and the textures, backgrounds and icons tied to each gun. Start
 * instantiates one inactive model per gun from MyGame.gun, keyed by gun id, and ChangeModel shows
 * only the selected one. Body textures are found by name from the skin chosen in MyGame.skin. Face
 * textures are picked at random and remembered until ResetTextures. Enable and Disable toggle the
 * child camera that renders these models.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelManager : MonoBehaviour
{

    Camera m_Camera;

    Transform root;
    Dictionary<GunID, ModelShow> models;

    public static ModelManager Instance;
    void Awake()
    {
        Instance = this;

        m_Camera = GetComponentInChildren<Camera>();
        root = transform.Find("Camera/Root");
    }

    void Start()
    {
        CreateModels();
    }

    void CreateModels()
    {
        models = new Dictionary<GunID, ModelShow>();
        List<DBGun> guns = MyGame.gun.GetGuns();
        for (int i = 0; i < guns.Count; i++)
        {
            DBGun gun = guns[i];
            GameObject obj = CreateModel(gun);
            if (obj != null)
            {
                ModelShow modelShow = obj.GetComponent<ModelShow>();
                modelShow.Init(gun.id);
                modelShow.ChangeSkin(GetDefaultBodyTexture(gun.id), false);
                modelShow.Play(ModelShow.AnimationType.Idle);
                // Dictionary.Add throws on a repeated id, so each gun record needs a distinct id.
                models.Add(gun.id, modelShow);
            }
        }
    }

    GameObject CreateModel(DBGun gun)
    {
        GameObject obj = Instantiate(Resources.Load("Models(Show)/" + gun.prefab)) as GameObject;
        GameUtils.SetParent(obj, root);
        obj.SetActive(false);
        return obj;
    }

    public void ChangeModel(DBGun gun)
    {
        foreach (var item in models)
        {
            // Every model is set active or inactive, so at most one stays visible. An id without a
            // model hides them all.
            item.Value.gameObject.SetActive(item.Key == gun.id);
        }
    }

    public void ChangeSkin(GunID id, int index, bool playParticle = true)
    {
        // The indexer throws when the id has no created model, so these calls need Start to have
        // built the models first.
        models[id].ChangeSkin(GetBodyTexture(id, index), playParticle);
    }

    public void ChangeFace(GunID id)
    {
        models[id].ChangeFace(GetRandomFaceTexture());
    }

    #region Textures
    public Texture[] bunnyTextures;
    public Texture[] catTextures;
    public Texture[] bearTextures;

    public Texture[] faceTextures;


    public Texture GetDefaultBodyTexture(GunID id)
    {
        return GetBodyTexture(id, MyGame.skin.GetSelectIndex(id));
    }
    /// <summary>
    /// Looks up the mesh name for the skin slot and returns the texture with exactly that name from
    /// the gun's array, or null when none matches.
    /// </summary>
    Texture GetBodyTexture(GunID id, int index)
    {
        string mesh = MyGame.skin.GetMesh(id, index);
        Texture[] textures = GetBodyTextures(id);
        foreach (Texture texture in textures)
        {
            if (texture.name == mesh)
            {
                return texture;
            }
        }
        return null;
    }

    /// <summary>
    /// Only Bunny, Cat and Bear map to texture arrays. Other ids get null.
    /// </summary>
    Texture[] GetBodyTextures(GunID id)
    {
        switch (id)
        {
            case GunID.Bunny:
                return bunnyTextures;
            case GunID.Cat:
                return catTextures;
            case GunID.Bear:
                return bearTextures;
            default:
                return null;
        }
    }

    Texture currentFaceTexture;
    public Texture GetRandomFaceTexture()
    {
        Texture[] faces = faceTextures;
        if (faces != null && faces.Length > 0)
        {
            // The int overload excludes the upper bound, so index runs from 0 to Length-1.
            int index = Random.Range(0, faces.Length);
            currentFaceTexture = faces[index];
            return currentFaceTexture;
        }
        return null;
    }

    public Texture GetCryFaceTexture()
    {
        // Needs at least ten face textures, or this indexing throws.
        return faceTextures[9];
    }

    public Texture GetCurrentFaceTexture()
    {
        return currentFaceTexture;
    }

    public void ResetTextures()
    {
        currentFaceTexture = null;
    }

    #endregion

    #region BG
    public MeshRenderer mesh;

    public Texture textureBunny;
    public Texture textureCat;
    public Texture textureBear;

    public void ChangeBG(GunID id)
    {
        if (mesh != null)
        {
            // tex stays null when the id has no assigned texture, which clears the material's main
            // texture.
            Texture tex = null;
            if (textureBunny != null && id == GunID.Bunny) { tex = textureBunny; }
            if (textureCat != null && id == GunID.Cat) { tex = textureCat; }
            if (textureBear != null && id == GunID.Bear) { tex = textureBear; }
            mesh.material.mainTexture = tex;
        }
    }
    #endregion

    public void Enable()
    {
        m_Camera.gameObject.SetActive(true);
    }

    public void Disable()
    {
        m_Camera.gameObject.SetActive(false);
    }

    #region Icon
    public Sprite iconBunny, iconCat, iconBear;

    public Sprite GetIcon(GunID id)
    {
        switch (id)
        {
            case GunID.Bunny:
                return iconBunny;
            case GunID.Cat:
                return iconCat;
            case GunID.Bear:
                return iconBear;
            default:
                return null;
        }
    }
    #endregion
}
