/*
 * Wraps a finished WWW: on error it stores a RequestException and leaves Bytes null, otherwise it
 * keeps the downloaded bytes.
 */
using UnityEngine;

public class ByteArrayResponse : Response {
	private byte[] bytes_;
	
	public ByteArrayResponse(WWW www) {
		if (www.error != null) {
			Error = new RequestException(www.error);
		} else {
			bytes_ = www.bytes;
		}
	}
	
	public byte[] Bytes {
		get { return bytes_; }
	}
}
