<%@ WebService Language="C#" Class="Agent2GoService.Service, Agent2GoService" %>
