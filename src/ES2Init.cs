/*
 * Fills ES2TypeManager.types with one serializer object per supported Unity, primitive and string
 * type, keyed by Type, and then sets ES2.initialised. The ES2Init component calls Init from Awake,
 * then removes its own GameObject in Start, so it exists only long enough to run the registration.
 * Init can also be called directly, since it is static and needs no instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ExecuteInEditMode makes Awake and Start run in the editor as well, so the table is filled
/// without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ES2Init : MonoBehaviour
{
	public void Awake()
	{
		ES2Init.Init();
	}
	
	/// <summary>
	/// Start runs after Awake, so the registration is already done by the time the GameObject is
	/// removed.
	/// </summary>
	public void Start()
	{
		// Unity does not allow Destroy in edit mode, so the editor path uses DestroyImmediate
		// instead.
		if(Application.isEditor)
			DestroyImmediate(gameObject);
		else
			Destroy(gameObject);
	}

	public static void Init()
	{
		// Each call creates a new dictionary, which drops any earlier entries and keeps the Add
		// calls below from throwing on duplicate keys when Init runs twice.
		ES2TypeManager.types = new Dictionary<Type, ES2Type>();
	
		ES2TypeManager.types.Add(typeof(Vector2), new ES2_Vector2());
		ES2TypeManager.types.Add(typeof(Vector3), new ES2_Vector3());
		ES2TypeManager.types.Add(typeof(Vector4), new ES2_Vector4());
		ES2TypeManager.types.Add(typeof(Texture2D), new ES2_Texture2D());
		ES2TypeManager.types.Add(typeof(Quaternion), new ES2_Quaternion());
		ES2TypeManager.types.Add(typeof(Mesh), new ES2_Mesh());
		ES2TypeManager.types.Add(typeof(Color), new ES2_Color());
		ES2TypeManager.types.Add(typeof(Color32), new ES2_Color32());
		ES2TypeManager.types.Add(typeof(Material), new ES2_Material());
		ES2TypeManager.types.Add(typeof(Rect), new ES2_Rect());
		ES2TypeManager.types.Add(typeof(Bounds), new ES2_Bounds());
		ES2TypeManager.types.Add(typeof(Transform), new ES2_Transform());
		ES2TypeManager.types.Add(typeof(BoxCollider), new ES2_BoxCollider());
		ES2TypeManager.types.Add(typeof(CapsuleCollider), new ES2_CapsuleCollider());
		ES2TypeManager.types.Add(typeof(SphereCollider), new ES2_SphereCollider());
		ES2TypeManager.types.Add(typeof(MeshCollider), new ES2_MeshCollider());
		ES2TypeManager.types.Add(typeof(bool), new ES2_bool());
		ES2TypeManager.types.Add(typeof(byte), new ES2_byte());
		ES2TypeManager.types.Add(typeof(char), new ES2_char());
		ES2TypeManager.types.Add(typeof(decimal), new ES2_decimal());
		ES2TypeManager.types.Add(typeof(double), new ES2_double());
		ES2TypeManager.types.Add(typeof(float), new ES2_float());
		ES2TypeManager.types.Add(typeof(int), new ES2_int());
		ES2TypeManager.types.Add(typeof(long), new ES2_long());
		ES2TypeManager.types.Add(typeof(short), new ES2_short());
		ES2TypeManager.types.Add(typeof(string), new ES2_string());
		ES2TypeManager.types.Add(typeof(uint), new ES2_uint());
		ES2TypeManager.types.Add(typeof(ulong), new ES2_ulong());
		ES2TypeManager.types.Add(typeof(ushort), new ES2_ushort());
		// The key is System.Enum itself, not any concrete enum type.
		ES2TypeManager.types.Add(typeof(Enum), new ES2_Enum());
		ES2TypeManager.types.Add(typeof(Matrix4x4), new ES2_Matrix4x4());
		ES2TypeManager.types.Add(typeof(BoneWeight), new ES2_BoneWeight());
		ES2TypeManager.types.Add(typeof(sbyte), new ES2_sbyte());
		ES2TypeManager.types.Add(typeof(GradientAlphaKey), new ES2_GradientAlphaKey());
		ES2TypeManager.types.Add(typeof(GradientColorKey), new ES2_GradientColorKey());
		ES2TypeManager.types.Add(typeof(Gradient), new ES2_Gradient());
		ES2TypeManager.types.Add(typeof(Sprite), new ES2_Sprite());
		ES2TypeManager.types.Add(typeof(AudioClip), new ES2_AudioClip());

		// This line is reached only after every Add above has succeeded.
		ES2.initialised = true;
	}
}
