<%@ WebService Language="C#" Class="ALServices.ALInfrastructureWS" %>
