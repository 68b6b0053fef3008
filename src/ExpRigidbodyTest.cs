/*
 * Mirrors a rigidbody into a separate physics scene and drives the original from the copy. Awake
 * creates a scene with its own 3D physics, which FixedUpdate steps by hand each fixed tick. After
 * five seconds, Update picks a Rigidbody, clones it into that scene with its behaviours stripped,
 * and records the pair. On later frames it moves each original to its clone's position and
 * rotation.
 */
using System;
using System.Collections.Generic;
using Knife.HDRPOutline.Core;
using Opsive.UltimateCharacterController.Items;
using SYSALIN.Game.Player;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

public class ExpRigidbodyTest : MonoBehaviour
{
    public Vector3 Movement;

    public Vector3 Rotation;

    public Vector3 DeltaMovement;
    public Quaternion DeltaRotation;

    public Rigidbody rb;
    public Rigidbody crb;

    public Scene simScene;

    public List<SimulatedBody> simulatedBodies = new();

    public PhysicsScene physicsScene;

    public float timer;

    public void Awake()
    {
        CreateSimulationScene();
    }

    public void CreateSimulationScene()
    {
        // LocalPhysicsMode.Physics3D gives the scene its own physics scene. The default simulation
        // does not step that scene, so FixedUpdate has to call Simulate.
        simScene = SceneManager.CreateScene("Simulation Scene",
            new CreateSceneParameters(LocalPhysicsMode.Physics3D));
        physicsScene = simScene.GetPhysicsScene();
    }

    /// <summary>
    /// Uses reflection to copy public instance fields, then public properties that are both
    /// readable and writable, skipping name. An existing component with the same type name on the
    /// destination is reused; otherwise one is added.
    /// </summary>
    public Component CopyComponent(Component original, GameObject destination)
    {
        Type type = original.GetType();
        Component copy = destination.GetComponent(type.Name) ?? destination.AddComponent(type);
        var fields = type.GetFields();
        foreach (var field in fields)
        {
            if (field.IsStatic) continue;
            field.SetValue(copy, field.GetValue(original));
        }

        var props = type.GetProperties();
        foreach (var prop in props)
        {
            if (!prop.CanWrite || !prop.CanRead || prop.Name == "name") continue;
            prop.SetValue(copy, prop.GetValue(original, null), null);
        }

        return copy;
    }


    public void TransferObject(Rigidbody rb)
    {
        // Instantiate clones the whole hierarchy. The first MeshFilter found on the clone or its
        // children is removed and replaced by stripped copies of each Item under the original.
        GameObject simulatedGameObject = Instantiate(rb.gameObject);
        var simulatedBody = simulatedGameObject.GetComponent<Rigidbody>();
        simulatedGameObject.GetComponent<ForcedHighlight>().Destroy();
        CopyComponent(rb, simulatedGameObject);
        
        GameObject old_mesh = simulatedBody.GetComponentInChildren<MeshFilter>().gameObject;
        Destroy(old_mesh);
        
        foreach (var item in rb.GetComponentsInChildren<Item>())
        {
            GameObject mesh = Instantiate(item.gameObject);
            
            Destroy(mesh.GetComponent<OutlineObject>());
            Destroy(mesh.GetComponent<Renderer>());
            Destroy(mesh.GetComponent<InventoryItem>());
            Destroy(mesh.GetComponent<ObjectEffects>());
            Destroy(mesh.GetComponent<ScalingProperties>());
            
            Destroy(mesh.GetComponent<OrbitObject>());
            
            Destroy(mesh.GetComponent<ItemDoor>());
            Destroy(mesh.GetComponent<LootableContainer>());
            Destroy(mesh.GetComponent<HelmDevice>());
            
            // After the named components are removed, every remaining MonoBehaviour on the copy
            // and its children is destroyed too.
            foreach (MonoBehaviour o in mesh.GetComponentsInChildren<MonoBehaviour>())
            {
                Destroy(o);
            }
            
            SceneManager.MoveGameObjectToScene(mesh, simScene);
            // Passing false keeps the copy's local position, rotation and scale under the clone.
            mesh.transform.SetParent(simulatedGameObject.transform, false);
        }

        SceneManager.MoveGameObjectToScene(simulatedGameObject, simScene);

        SimulatedBody bse = new() { ReferencedBody = rb, SimulationBody = simulatedBody };
        simulatedBodies.Add(bse);
        // The original is reset to its parent's origin after cloning, while the clone keeps the
        // original's former pose.
        rb.transform.localPosition = Vector3.zero;
        rb.transform.localRotation = Quaternion.identity;
    }

    public void Update()
    {
        timer += Time.deltaTime;

        // crb stays set after the first transfer, so the transfer runs only once. Every frame
        // after that copies poses from the simulated bodies.
        if (timer > 5)
        {
            if (crb == null)
            {
                crb = FindObjectOfType<Rigidbody>();
                TransferObject(crb);
            }
            else
            {
                foreach (var body in simulatedBodies)
                {
                    body.ReferencedBody.Move(body.SimulationBody.position, body.SimulationBody.rotation);
                }
            }
        }
    }

    public void FixedUpdate()
    {
        physicsScene.Simulate(Time.fixedDeltaTime);
    }


    public struct SimulatedBody
    {
        public Rigidbody ReferencedBody;
        public Rigidbody SimulationBody;
    }
}
