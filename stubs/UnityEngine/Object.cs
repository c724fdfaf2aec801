// Stand-in for the game engine: objects, components and the engine's null rule.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
    internal bool destroyed_ = false;

    public virtual string name { get; set; }

    static bool isNull( Object o ) { return ReferenceEquals( o, null ) || o.destroyed_; }

    // A destroyed object compares equal to null and converts to false, as in the engine.
    public static bool operator ==( Object a, Object b ) {
        if( isNull( a ) || isNull( b ) ) { return isNull( a ) && isNull( b ); }
        return ReferenceEquals( a, b );
    }
    public static bool operator !=( Object a, Object b ) { return !( a == b ); }
    public static implicit operator bool( Object o ) { return !isNull( o ); }

    // The object goes at the end of the frame: a GameObject with its children and components.
    public static void Destroy( Object obj ) {
        if( obj ) { EngineHost.destroys_.Add( obj ); }
    }

    public static void DontDestroyOnLoad( Object obj ) {
        GameObject go = obj is Component ? ( (Component)obj ).gameObject : obj as GameObject;
        while( go.transform.parent != null ) { go = go.transform.parent.gameObject; }
        EngineHost.kept_.Add( go );
    }

    public static Object FindObjectOfType( Type type ) {
        foreach( GameObject go in EngineHost.liveObjects() ) {
            foreach( Component c in go.components_ ) {
                if( type.IsInstanceOfType( c ) ) { return c; }
            }
        }
        return null;
    }
}

public class GameObject : Object {
    internal List<Component> components_ = new List<Component>();
    bool active_ = true;

    public string tag = "Untagged";
    public Transform transform { get; private set; }

    public GameObject( string name ) {
        this.name = name;
        transform = new Transform();
        transform.gameObject = this;
        components_.Add( transform );
        EngineHost.objects_.Add( this );
    }

    public bool active {
        get { return active_; }
        set { active_ = value; EngineHost.awakeAll(); }
    }

    internal bool activeInHierarchy {
        get { return active_ && !destroyed_ && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
    }

    public void SetActiveRecursively( bool state ) {
        active_ = state;
        foreach( Transform child in transform.children_ ) { child.gameObject.SetActiveRecursively( state ); }
        EngineHost.awakeAll();
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T();
        c.gameObject = this;
        components_.Add( c );
        EngineHost.awakeAll();
        return c;
    }

    public T GetComponent<T>() where T : class {
        foreach( Component c in components_ ) {
            if( c is T ) { return c as T; }
        }
        return null;
    }

    public T[] GetComponents<T>() where T : class {
        List<T> res = new List<T>();
        foreach( Component c in components_ ) {
            if( c is T ) { res.Add( c as T ); }
        }
        return res.ToArray();
    }

    public Camera camera { get { return GetComponent<Camera>(); } }
    public Animation animation { get { return GetComponent<Animation>(); } }

    public static GameObject Find( string name ) {
        foreach( GameObject go in EngineHost.liveObjects() ) {
            if( go.name == name ) { return go; }
        }
        return null;
    }

    public static GameObject[] FindGameObjectsWithTag( string tag ) {
        // Any tag is accepted and gives the matching active objects, perhaps none; Unity throws
        // for a tag that is not defined in its tag list.
        return EngineHost.liveObjects().FindAll( go => go.tag == tag ).ToArray();
    }

    // Calls the method of that name, private or not, on every component of this object.
    public void SendMessage( string methodName ) {
        bool received = false;
        foreach( Component c in components_.ToArray() ) {
            received |= EngineHost.call( c, methodName );
        }
        if( !received ) { Debug.LogError( "SendMessage " + methodName + " has no receiver!" ); }
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Camera camera { get { return gameObject.camera; } }
    public Animation animation { get { return gameObject.animation; } }
    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
    public void SendMessage( string methodName ) { gameObject.SendMessage( methodName ); }
}

public class Behaviour : Component {
    internal bool awoken_ = false;
    internal bool started_ = false;
}

public class MonoBehaviour : Behaviour {
    // Runs at once up to the first yield; the rest runs in the frames that follow.
    public Coroutine StartCoroutine( IEnumerator routine ) {
        Coroutine co = new Coroutine( this, routine );
        EngineHost.coroutines_.Add( co );
        co.resume();
        return co;
    }
}

public class Transform : Component {
    internal List<Transform> children_ = new List<Transform>();
    Transform parent_ = null;

    /// <summary>
    /// Position is a plain field, not combined with the parent's; in Unity transform.position is
    /// the world position and follows the parent's moves.
    /// </summary>
    public Vector3 position = Vector3.zero;

    public Transform parent {
        get { return parent_; }
        set {
            if( parent_ != null ) { parent_.children_.Remove( this ); }
            parent_ = value;
            if( value != null ) { value.children_.Add( this ); }
        }
    }

    public int GetChildCount() { return children_.Count; }
    public Transform GetChild( int index ) { return children_[ index ]; }
}

}
