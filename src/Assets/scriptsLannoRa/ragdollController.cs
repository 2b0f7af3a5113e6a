/*
 * Switches the rider between an animated rider on the bike and a physics ragdoll, and back again.
 * Start records the local pose of every rider and bike transform and the player's starting place,
 * finds scene objects by name, and leaves most ragdoll colliders and bodies inactive.
 * EnableRagdoll hands the rider to physics and sets crash or bail wheel materials, and
 * ApplyCrashForce or ApplyBailForce then pushes the bodies. DisableRagdoll undoes this, restoring
 * the saved drag, mass, pose and position.
 */
using System.Collections.Generic;
using UnityEngine;

public class ragdollController : MonoBehaviour
{
    public GameObject ragdoll;
    public GameObject bike;
    public GameObject ragdollRoot;
    public GameObject playerObj;
    GameObject riderAndBike;
    public GameObject riderAnims;
    public GameObject centerOfGravity;

    public PhysicMaterial crashMaterial;
    public PhysicMaterial bailMaterial;
    public PhysicMaterial normalMaterial;

    /// <summary>
    /// Start fills these with the Rigidbody and collider arrays of the ragdoll's children, and the
    /// loops below cast each element back to its real type.
    /// </summary>
    Component[] ragdollJoints;
    Component[] ragdollBoxColliders;
    Component[] ragdollCapsuleColliders;
    Component[] ragdollSphereColliders;
    signController signController;
    bikeState bikeState;
    GameObject frontWheel;
    GameObject backWheel;
    GameObject riderRoot;
    /// <summary>
    /// Start reads the player body's angular drag and mass into these, and DisableRagdoll puts them
    /// back after the crash and bail forces have lowered them.
    /// </summary>
    float angDrag;
    float mass;
    BoxCollider riderCollider;

   


    Vector3 initialPlayerPos;
    Vector3 initialPlayerRot;
    /// <summary>
    /// Hold the local position and rotation of each transform under ragdoll and bike, keyed by
    /// transform; Start takes them once and the reset methods write them back.
    /// </summary>
    Dictionary<Transform, Vector3> initialRiderPositions;
    Dictionary<Transform, Quaternion> initialRiderRotations;
    Dictionary<Transform, Vector3> initialBikePositions;
    Dictionary<Transform, Quaternion> initialBikeRotations;

    void Start()
    {
        // The poses are read before anything else in Start so they hold the scene's starting
        // layout.
        RecordRiderStartPosition();
        RecordBikeStartPosition();
        initialPlayerPos = transform.position;
        initialPlayerRot = transform.eulerAngles;

        riderAndBike = GameObject.Find("riderAndBike");
        riderRoot = GameObject.Find("Rider");
        signController = GameObject.Find("Sign").GetComponent<signController>();
        ragdollJoints = ragdoll.GetComponentsInChildren<Rigidbody>();
        ragdollBoxColliders = ragdoll.GetComponentsInChildren<BoxCollider>();
        ragdollCapsuleColliders = ragdoll.GetComponentsInChildren<CapsuleCollider>();
        ragdollSphereColliders = ragdoll.GetComponentsInChildren<SphereCollider>();
        bikeState = transform.GetComponent<bikeState>();
        frontWheel = GameObject.Find("bike_mdl:FrontWheelControl");
        backWheel = GameObject.Find("bike_mdl:RearWheelControl");
        riderCollider = GameObject.Find("rider_collider").GetComponent<BoxCollider>();
        angDrag = playerObj.rigidbody.angularDrag;
        mass = playerObj.rigidbody.mass;
        // Only the foot balls, rider_collider, the SpineLower box and the Head sphere keep
        // colliding, so the rider moves as one piece until EnableRagdoll.
        DisableColliders();
        DisableRigidbodies();
    }

    /// <summary>
    /// Turns off collision detection for every ragdoll body except the two foot balls; kinematic
    /// state is left alone here and is set by DisableRagdoll.
    /// </summary>
    public void DisableRigidbodies()
    {
        foreach (Rigidbody ragRb in ragdollJoints)
        {
            if (ragRb.gameObject.name != "LeftFootBall"
                && ragRb.gameObject.name != "RightFootBall")
            {
                ragRb.detectCollisions = false;
            }
        }
    }

    public void DisableColliders()
    {
        foreach (BoxCollider box in ragdollBoxColliders)
        {
            if (box.gameObject.name != "rider_collider"
                && box.gameObject.name != "LeftFootBall"
                && box.gameObject.name != "RightFootBall"
                && box.gameObject.name != "SpineLower")
            {
                box.enabled = false;
            }
        }

        // Capsules have no exceptions, so every one is turned off.
        foreach (CapsuleCollider capsule in ragdollCapsuleColliders)
        {
            capsule.enabled = false;
        }

        foreach (SphereCollider sphere in ragdollSphereColliders)
        {
            if (sphere.gameObject.name != "Head")
            {
                sphere.enabled = false;
            }
        }
    }

    /// <summary>
    /// Re-enables every ragdoll collider, including the ones DisableColliders skipped.
    /// </summary>
    public void EnableColliders()
    {
        foreach (BoxCollider box in ragdollBoxColliders)
        {
            box.enabled = true;
        }

        foreach (CapsuleCollider capsule in ragdollCapsuleColliders)
        {
            capsule.enabled = true;
        }

        foreach (SphereCollider sphere in ragdollSphereColliders)
        {
            sphere.enabled = true;
        }
    }

    /// <summary>
    /// A type of 1 gives the wheels the crash material and 2 gives the bail material; any other
    /// value keeps the current wheel material.
    /// </summary>
    public void EnableRagdoll(int type)
    {
        EnableColliders();
        if (type == 1)
        {
            frontWheel.collider.material = crashMaterial;
            backWheel.collider.material = crashMaterial;
        }
        else if (type == 2)
        {
            frontWheel.collider.material = bailMaterial;
            backWheel.collider.material = bailMaterial;
        }

        // The animation is stopped so it no longer drives the bones that physics takes over, and
        // the rider root is unparented so the bike's movement stops carrying it.
        riderAnims.animation.Stop();
        bikeState.isRagdoll = true;
        riderCollider.enabled = false;
        riderRoot.transform.parent = null;
        // Each call adds a tiny collider to centerOfGravity and DisableRagdoll destroys one, so
        // the two calls need to alternate.
        BoxCollider centerOfMassBoxCollider = centerOfGravity.AddComponent<BoxCollider>();
        centerOfMassBoxCollider.size = new Vector3(0.01f, 0.01f, 0.01f);
        // These values apply to this object's own Rigidbody, which DisableRagdoll later sets to
        // fixed values.
        rigidbody.mass = 40f;
        rigidbody.angularDrag = 100f;

        // Each non-foot body becomes dynamic where it stands and takes the player's current linear
        // and angular velocity, so the ragdoll carries on with the ride's momentum instead of
        // starting from rest.
        foreach (Rigidbody ragRb in ragdollJoints)
        {
            if (ragRb.gameObject.name != "LeftFootBall"
                && ragRb.gameObject.name != "RightFootBall")
            {
                ragRb.detectCollisions = true;
                Vector3 ragPos = ragRb.transform.position;

                ragRb.isKinematic = false;
                ragRb.MovePosition(ragPos);
                ragRb.velocity = playerObj.rigidbody.velocity;
                ragRb.angularVelocity = playerObj.rigidbody.angularVelocity;
                ragRb.interpolation = RigidbodyInterpolation.Interpolate;
            }
        }
    }

    /// <summary>
    /// Spins the player body about its own right axis with 200 units of torque; lower drag and mass
    /// let it tumble, and all constraints stay lifted until DisableRagdoll puts them back.
    /// </summary>
    public void ApplyCrashForce()
    {
        playerObj.rigidbody.AddTorque(playerObj.transform.right * 200f);
        playerObj.rigidbody.angularDrag = 0.01f;
        playerObj.rigidbody.mass = 2f;
        playerObj.rigidbody.constraints = RigidbodyConstraints.None;
    }

    /// <summary>
    /// Pushes the ragdoll root toward negative world X with 2000 units of force and the player
    /// toward positive X with 200, so rider and bike separate; constraints stay as they are.
    /// </summary>
    public void ApplyBailForce()
    {
        ragdollRoot.rigidbody.AddForce(-Vector3.right * 2000f);
        playerObj.rigidbody.AddForce(Vector3.right * 200f);
        playerObj.rigidbody.angularDrag = 0.01f;
        playerObj.rigidbody.mass = 2f;
        
    }

    public void DisableRagdoll()
    {
        signController.ResetSign();
        riderRoot.transform.parent = riderAndBike.transform;
        Destroy(centerOfGravity.GetComponent<BoxCollider>());
        DisableColliders();
        DisableRigidbodies();
        bikeState.isRagdoll = false;

        // Only dynamic bodies have their velocities cleared, then every body, foot balls included,
        // is made kinematic with no interpolation.
        foreach (Rigidbody ragRb in ragdollJoints)
        {
            if (!ragRb.isKinematic)
            {
                ragRb.velocity = Vector3.zero;
                ragRb.angularVelocity = Vector3.zero;
            }
            ragRb.isKinematic = true;
            ragRb.interpolation = RigidbodyInterpolation.None;
        }

        frontWheel.collider.material = normalMaterial;
        backWheel.collider.material = normalMaterial;
        // Restores the values saved in Start, then returns each rider and bike transform to its
        // recorded local pose before moving this object to its starting world place.
        playerObj.rigidbody.angularDrag = angDrag;
        playerObj.rigidbody.mass = mass;
        ResetRiderPosition();
        ResetBikePosition();

        transform.position = initialPlayerPos;
        transform.eulerAngles = initialPlayerRot;
        riderCollider.enabled = true;

        // Rotation stays allowed only about Z, and movement only in the X-Y plane.
        playerObj.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY |
            RigidbodyConstraints.FreezeRotationX |
            RigidbodyConstraints.FreezePositionZ;
        // If playerObj is this same object, the mass set here replaces the one restored from
        // Start.
        rigidbody.inertiaTensorRotation = Quaternion.identity;
        rigidbody.inertiaTensor = new Vector3(1f, 1f, 1f);
        rigidbody.centerOfMass = Vector3.zero;
        rigidbody.angularDrag = 12f;
        rigidbody.drag = 0.1f;
        rigidbody.mass = 2f;
    }

    /// <summary>
    /// Includes the ragdoll's own transform, with one entry per transform; calling again replaces
    /// the dictionaries rather than adding to them.
    /// </summary>
    void RecordRiderStartPosition()
    {
        Transform[] transforms = ragdoll.GetComponentsInChildren<Transform>();
        initialRiderPositions = new Dictionary<Transform, Vector3>();
        initialRiderRotations = new Dictionary<Transform, Quaternion>();

        foreach (Transform t in transforms)
        {
            initialRiderPositions.Add(t, t.localPosition);
            initialRiderRotations.Add(t, t.localRotation);
        }
    }

    void RecordBikeStartPosition()
    {
        Transform[] transforms = bike.GetComponentsInChildren<Transform>();
        initialBikePositions = new Dictionary<Transform, Vector3>();
        initialBikeRotations = new Dictionary<Transform, Quaternion>();

        foreach (Transform t in transforms)
        {
            initialBikePositions.Add(t, t.localPosition);
            initialBikeRotations.Add(t, t.localRotation);
        }
    }

    /// <summary>
    /// Writes positions first, then rotations, both as local values, so each result depends on the
    /// parent the transform has at this time.
    /// </summary>
    void ResetRiderPosition()
    {
        foreach (var child in initialRiderPositions)
        {
            child.Key.localPosition = child.Value;
        }

        foreach (var child in initialRiderRotations)
        {
            child.Key.localRotation = child.Value;
        }
    }

    void ResetBikePosition()
    {
        foreach (var child in initialBikePositions)
        {
            child.Key.localPosition = child.Value;
        }

        foreach (var child in initialBikeRotations)
        {
            child.Key.localRotation = child.Value;
        }
    }


}
