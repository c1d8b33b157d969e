/*
 * Adds no members, so all its behaviour comes from CommentManager.
 */
using UnityEngine;

public class CommentManager_CN : CommentManager {}
