<%@ WebService Language="C#" Class="ALServices.ProcessManagerWS" %>
