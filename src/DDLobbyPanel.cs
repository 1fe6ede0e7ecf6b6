/*
 * A lobby panel that exposes a counting text for gold.
 */
using UnityEngine;

public class DDLobbyPanel : DDPanel {

	public DDCountingText m_goldText;

}
