/*
 * A MonoBehaviour with no members; adding it to an object changes no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;
using Sfs2X;
using Sfs2X.Requests;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using UnityEngine.SceneManagement;

public class InfoPanelRT : MonoBehaviour
{

}
