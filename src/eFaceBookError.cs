/*
 * Names three failure kinds: login, reauthorisation and REST request, valued 0 to 2.
 */
using UnityEngine;
public enum eFaceBookError
{
	LOGINFAIL,
	REAUTH_FAIL,
	REST_REQ_FAIL
}
