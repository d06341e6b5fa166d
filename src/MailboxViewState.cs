/*
 * Two mailbox view states, EDIT_IN and EDIT_OUT, numbered zero and one.
 */
using UnityEngine;

public enum MailboxViewState
{
    EDIT_IN,
    EDIT_OUT,
}
