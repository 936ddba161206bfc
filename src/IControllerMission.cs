/*
 * Mission control contract: a start returning success, a break, an activation toggle, and start
 * and end events.
 */
using System;

public interface IControllerMission {
    bool StartMission();
    void BreakMission();
    event Action MissionStart;
    void Active(bool state);
    event Action MissionEnd;
}
