/*
 * Shows popup boxes through one lazily created shared instance. The ShowMessageBox overloads fill
 * in defaults (empty title, zero time, null cback1 and cback2) and pass on to an open method,
 * which hands the text to msgBox.setMsg and then spawns a prefab by name through
 * MENUScript.playPrefab. The purchase and NXMP variants do the same with other prefab names, while
 * the VS event variant only spawns its prefab. The last spawned object is kept so close can hide
 * it, and a registered MonoBehaviourEx is told once on close and then dropped.
 */
using UnityEngine;
using System;

public class popupManager
{
	public static popupManager instance_ = null;
	public static popupManager Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new popupManager();
			return instance_;
		}
	}
	
	/// <summary>
	/// Holds only the most recent popup, since each open overwrites it, so close hides just that
	/// one. It starts null, so close needs some open call to have run first.
	/// </summary>
	GameObject goMsgBox;
	
	/// <summary>
	/// Set only by the overloads that take a MonoBehaviourEx. close clears it after calling
	/// ClosePopupDelegate, so each registration is notified at most once.
	/// </summary>
	MonoBehaviourEx _delegate;
	
	public void Initialize()
	{
		Debug.Log( "popupManager >> Initialize" );
	}
	
	public popupManager()
	{
		
	}
	
	public void Start()
	{
		
	}

	public void ShowMessageBox( int type, string msg )
	{
		open( type, null, String.Empty, msg, 0.0f, null, null );
	}
	public void ShowMessageBox( int type, string msg, float time )
	{
		open( type, null, String.Empty, msg, time, null, null );
	}
	public void ShowMessageBox( MonoBehaviourEx del, int type, string msg )
	{
		_delegate = del;
		open( _delegate, type, null, String.Empty, msg, 0.0f );
	}

	public void ShowMessageBox( int type, string title, string msg )
	{
		open( type, null, title, msg, 0.0f, null, null );
	}
	public void ShowMessageBox( int type, string title, string msg, float time )
	{
		open( type, null, title, msg, time, null, null );
	}
	public void ShowMessageBox( int type, string title, string msg, string cback1 )
	{
		open( type, null, title, msg, 0.0f, cback1, null );
	}
	/// <summary>
	/// Registers del itself and then uses the seven-argument open, which leaves _delegate as set
	/// here.
	/// </summary>
	public void ShowMessageBox( MonoBehaviourEx del, int type, string title, string msg )
	{
		_delegate = del;
		open( type, null, title, msg, 0.0f, null, null );
	}
	public void ShowMessageBox( int type, string title, string msg, string cback1, float time )
	{
		open( type, null, title, msg, time, cback1, null );
	}

	public void ShowMessageBox( int type, UnityEngine.Object obj, string msg, float time, string cback1 )
	{
		open( type, obj, String.Empty, msg, time, cback1, null );
	}
	public void ShowMessageBox( int type, string msg, float time, string cback1, string cback2 )
	{
		open( type, null, String.Empty, msg, time, cback1, cback2 );
	}
	
	public void ShowPurchaseMessageBox( int type, string title, string msg, string cback1 )
	{
		openForPurchase( type, null, title, msg, 0.0f, cback1, null );
	}
	
	public void ShowVSEventMessageBox( )
	{
		openForVSEvent();
	}
	
	public void ShowNXMPMessageBox( int type, string msg )
	{
		openNXMP( type, null, String.Empty, msg, 0.0f );
	}
	
	/// <summary>
	/// setMsg runs before playPrefab, so the text and callbacks are already stored when the box
	/// object is created.
	/// </summary>
	public void open( int type, UnityEngine.Object obj, string title, string msg, float time, string cback1, string cback2 )
	{
		msgBox.setMsg( type, obj, title, msg, time, cback1, cback2 );
		goMsgBox = MENUScript.playPrefab( "msgBox" );
	}
	
	/// <summary>
	/// Works like the seven-argument open without callbacks, and also registers _del to be notified
	/// on close.
	/// </summary>
	public void open( MonoBehaviourEx _del, int type, UnityEngine.Object obj, string title, string msg, float time )
	{
		_delegate = _del;
		msgBox.setMsg( type, obj, title, msg, time, null, null );
		goMsgBox = MENUScript.playPrefab( "msgBox" );
	}
	
	public void openForPurchase( int type, UnityEngine.Object obj, string title, string msg, float time, string cback1, string cback2 )
	{
		msgBox.setMsg( type, obj, title, msg, time, cback1, cback2 );
		goMsgBox = MENUScript.playPrefab( "msgBox2" );
	}
	
	public void openForVSEvent()
	{
		goMsgBox = MENUScript.playPrefab( "popup_vs" );
	}
	
	public void openNXMP( int type, UnityEngine.Object obj, string title, string msg, float time )
	{
		msgBox.setMsg( type, obj, title, msg, time, null, null );
		goMsgBox = MENUScript.playPrefab( "msgBox_nxmp" );
	}
	
	/// <summary>
	/// Deactivates the last spawned box and all its children, then notifies any registered delegate
	/// and clears it.
	/// </summary>
	public void close( int type )
	{
		goMsgBox.SetActiveRecursively( false );
		if ( _delegate != null )
		{
			_delegate.ClosePopupDelegate();
			_delegate = null;
		}
	}
}
