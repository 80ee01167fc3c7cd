/*
 * Base for request results, holding an exception that stays null unless a failure is set.
 */
using System;
using UnityEngine;

public abstract class Response {
	protected Exception error_;
	
	protected Response() {}
	
	public Exception Error {
		get {
			return error_;
		}
		set {
			error_ = value;
		}
	}
}
